// Stand-in for Unity's UnityEngine.Rigidbody2D (headless; not the real engine).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2 linearVelocity;
        float spin;
        float bodyMass = 1f;
        internal Vector2 force;
        internal float torque;

        public Vector2 velocity
        {
            get { return linearVelocity; }
            set { linearVelocity = value; }
        }

        public float angularVelocity
        {
            get { return spin; }
            set { spin = value; }
        }

        public float gravityScale { get; set; } = 1f;

        public bool isKinematic { get; set; }

        public bool simulated { get; set; } = true;

        public float mass
        {
            get { return bodyMass; }
            set { bodyMass = Mathf.Max(value, 0.0001f); }
        }

        public Vector2 position
        {
            get
            {
                Vector3 p = transform.position;
                return new Vector2(p.x, p.y);
            }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, value);
            }
        }

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        public void AddTorque(float torque)
        {
            this.torque += torque;
        }

        internal override void ResetState()
        {
            base.ResetState();
            linearVelocity = Vector2.zero;
            spin = 0f;
            force = Vector2.zero;
            torque = 0f;
        }

        internal float Inertia()
        {
            foreach (Collider2D c in GetComponents<Collider2D>())
            {
                c.UpdateWorldShape();
                if (c.isBox)
                {
                    return Mathf.Max(bodyMass * (c.halfX * c.halfX + c.halfY * c.halfY) / 3f, 1e-6f);
                }
                return Mathf.Max(0.5f * bodyMass * c.worldRadius * c.worldRadius, 1e-6f);
            }
            return bodyMass;
        }
    }
}
