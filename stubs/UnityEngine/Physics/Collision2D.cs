// Stand-in for Unity's UnityEngine.Collision2D (headless; not the real engine).
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collider2D otherCollider2D;
        internal Rigidbody2D otherRigidbody;
        internal ContactPoint2D[] contactPoints = new ContactPoint2D[0];
        internal Vector2 velocity;

        public Collider2D collider
        {
            get { return otherCollider2D; }
        }

        public Rigidbody2D rigidbody
        {
            get { return otherRigidbody; }
        }

        public GameObject gameObject
        {
            get { return otherRigidbody != null ? otherRigidbody.gameObject : otherCollider2D != null ? otherCollider2D.gameObject : null; }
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
