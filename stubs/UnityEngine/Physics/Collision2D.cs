// Stand-in for Unity's UnityEngine.Collision2D (headless; not the real engine).
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collider2D incomingCollider;
        internal Rigidbody2D incomingRigidbody;
        internal ContactPoint2D[] contactPoints = new ContactPoint2D[0];
        internal Vector2 velocity;

        public Collider2D collider
        {
            get { return incomingCollider; }
        }

        public Rigidbody2D rigidbody
        {
            get { return incomingRigidbody; }
        }

        public GameObject gameObject
        {
            get { return incomingRigidbody != null ? incomingRigidbody.gameObject : incomingCollider != null ? incomingCollider.gameObject : null; }
        }

        public Transform transform
        {
            get
            {
                GameObject go = gameObject;
                return go != null ? go.transform : null;
            }
        }

        public ContactPoint2D[] contacts
        {
            get { return contactPoints; }
        }

        public Vector2 relativeVelocity
        {
            get { return velocity; }
        }
    }
}
