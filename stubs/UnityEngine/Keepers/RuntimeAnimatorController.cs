// Stand-in for Unity's UnityEngine.RuntimeAnimatorController (headless; not the real engine).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
