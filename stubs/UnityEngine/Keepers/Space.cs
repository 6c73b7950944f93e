// Stand-in for Unity's UnityEngine.Space (headless; not the real engine).
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
