// Stand-in for Unity's UnityEngine.BoxCollider2D (headless; not the real engine).
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override void UpdateWorldShape()
        {
            Vector3 scale = transform.lossyScale;
            worldCenter = WorldPoint(Vector2.zero);
            isBox = true;
            WorldAxes();
            halfX = Mathf.Abs(size.x * scale.x) * 0.5f;
            halfY = Mathf.Abs(size.y * scale.y) * 0.5f;
            worldRadius = 0f;
        }
    }
}
