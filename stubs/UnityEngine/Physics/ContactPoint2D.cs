// Stand-in for Unity's UnityEngine.ContactPoint2D (headless; not the real engine).
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        internal Vector2 contactPoint;
        internal Vector2 contactNormal;

        public Vector2 point
        {
            get { return contactPoint; }
        }

        public Vector2 normal
        {
            get { return contactNormal; }
        }
    }
}
