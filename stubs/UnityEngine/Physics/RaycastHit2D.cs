// Stand-in for Unity's UnityEngine.RaycastHit2D (headless; not the real engine).
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        internal Collider2D hitCollider;
        internal Vector2 hitPoint;
        internal Vector2 hitNormal;
        internal Vector2 hitCentroid;
        internal float hitFraction;

        public Collider2D collider
        {
            get { return hitCollider; }
        }

        public Vector2 point
        {
            get { return hitPoint; }
        }

        public Vector2 normal
        {
            get { return hitNormal; }
        }

        public Vector2 centroid
        {
            get { return hitCentroid; }
        }

        public float fraction
        {
            get { return hitFraction; }
        }
    }
}
