// Stand-in for Unity's UnityEngine.SendMessageOptions (headless; not the real engine).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
