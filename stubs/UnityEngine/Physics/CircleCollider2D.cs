// Stand-in for Unity's UnityEngine.CircleCollider2D (headless; not the real engine).
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override void UpdateWorldShape()
        {
            Vector3 scale = transform.lossyScale;
            worldCenter = WorldPoint(Vector2.zero);
            isBox = false;
            axisX = Vector2.right;
            axisY = Vector2.up;
            halfX = 0f;
            halfY = 0f;
            worldRadius = Mathf.Abs(radius) * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
        }
    }
}
