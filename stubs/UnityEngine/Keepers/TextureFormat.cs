// Stand-in for Unity's UnityEngine.TextureFormat (headless; not the real engine).
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }
}
