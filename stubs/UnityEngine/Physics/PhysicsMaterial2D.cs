// Stand-in for Unity's UnityEngine.PhysicsMaterial2D (headless; not the real engine).
namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        public float bounciness { get; set; }
    }
}
