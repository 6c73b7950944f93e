// Stand-in for Unity's UnityEngine.AudioClip (headless; not the real engine).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
