// Stand-in for Unity's UnityEngine.SpriteRenderer (headless; not the real engine).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
