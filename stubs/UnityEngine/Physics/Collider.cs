// Stand-in for Unity's UnityEngine.Collider (headless; not the real engine).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
