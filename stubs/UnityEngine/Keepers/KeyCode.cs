// Stand-in for Unity's UnityEngine.KeyCode (headless; not the real engine).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
