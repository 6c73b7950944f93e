// Stand-in for Unity's UnityEngine.Collider2D (headless; not the real engine).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal int physicsId;
        internal bool isBox;
        internal Vector2 worldCenter;
        internal Vector2 axisX = Vector2.right;
        internal Vector2 axisY = Vector2.up;
        internal float halfX;
        internal float halfY;
        internal float worldRadius;

        public bool isTrigger { get; set; }

        public PhysicsMaterial2D sharedMaterial { get; set; }

        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal override void ResetState()
        {
            base.ResetState();
            physicsId = 0;
        }

        internal virtual void UpdateWorldShape()
        {
            worldCenter = WorldPoint(Vector2.zero);
            isBox = false;
            halfX = 0f;
            halfY = 0f;
            worldRadius = 0f;
        }

        internal Vector2 WorldPoint(Vector2 local)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Vector3 scaled = new Vector3((offset.x + local.x) * scale.x, (offset.y + local.y) * scale.y, 0f);
            Vector3 world = t.position + t.rotation * scaled;
            return new Vector2(world.x, world.y);
        }

        internal void WorldAxes()
        {
            Vector3 right = transform.rotation * Vector3.right;
            Vector2 u = new Vector2(right.x, right.y);
            float length = u.magnitude;
            u = length > 1e-6f ? u / length : Vector2.right;
            axisX = u;
            axisY = new Vector2(-u.y, u.x);
        }

        internal void Bounds(float margin, out float minX, out float minY, out float maxX, out float maxY)
        {
            float ex = halfX * Mathf.Abs(axisX.x) + halfY * Mathf.Abs(axisY.x) + worldRadius + margin;
            float ey = halfX * Mathf.Abs(axisX.y) + halfY * Mathf.Abs(axisY.y) + worldRadius + margin;
            minX = worldCenter.x - ex;
            maxX = worldCenter.x + ex;
            minY = worldCenter.y - ey;
            maxY = worldCenter.y + ey;
        }
    }
}
