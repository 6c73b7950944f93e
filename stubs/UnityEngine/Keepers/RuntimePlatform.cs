// Stand-in for Unity's UnityEngine.RuntimePlatform (headless; not the real engine).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        WebGLPlayer = 17
    }
}
