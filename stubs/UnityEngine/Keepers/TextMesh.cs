// Stand-in for Unity's UnityEngine.TextMesh (headless; not the real engine).
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; }
    }
}
