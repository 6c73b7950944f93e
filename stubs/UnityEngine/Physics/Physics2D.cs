// Stand-in for Unity's UnityEngine.Physics2D (headless; not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        const float ContactSkin = 0.005f;
        const float VelocityThreshold = 1f;
        const float AngularDrag = 0.05f;
        const float DefaultFriction = 0.4f;
        const float InfiniteCast = 100000f;
        const int MaxSubsteps = 16;

        static int nextPhysicsId;
        static readonly HashSet<long> ignored = new HashSet<long>();
        static Dictionary<long, (Collider2D a, Collider2D b, bool trigger)> contacts = new Dictionary<long, (Collider2D a, Collider2D b, bool trigger)>();
        static List<long> contactOrder = new List<long>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static bool raycastsHitTriggers { get; set; } = true;

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (!collider1 || !collider2)
            {
                return;
            }
            long key = PairKey(collider1, collider2);
            if (ignore)
            {
                ignored.Add(key);
            }
            else
            {
                ignored.Remove(key);
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return Cast(origin, 0f, direction, Mathf.Infinity);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance)
        {
            return Cast(origin, Mathf.Max(radius, 0f), direction, distance);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            foreach (Collider2D c in QueryColliders())
            {
                if (CircleGap(c, point, radius, out Vector2 n, out Vector2 p) < 0f && Simulated(c))
                {
                    return c;
                }
            }
            return null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in QueryColliders())
            {
                if (CircleGap(c, point, radius, out Vector2 n, out Vector2 p) < 0f && Simulated(c))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
        {
            Vector2 center = (pointA + pointB) * 0.5f;
            float hx = Mathf.Abs(pointB.x - pointA.x) * 0.5f;
            float hy = Mathf.Abs(pointB.y - pointA.y) * 0.5f;
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in QueryColliders())
            {
                float gap;
                Vector2 n;
                Vector2 p;
                if (c.isBox)
                {
                    gap = BoxBox(center, Vector2.right, Vector2.up, hx, hy, c.worldCenter, c.axisX, c.axisY, c.halfX, c.halfY, out n, out p);
                }
                else
                {
                    gap = CircleBox(center, Vector2.right, Vector2.up, hx, hy, c.worldCenter, c.worldRadius, out n, out p);
                }
                if (gap < 0f && Simulated(c))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        internal static void Reset()
        {
            gravity = new Vector2(0f, -9.81f);
            raycastsHitTriggers = true;
            ignored.Clear();
            contacts = new Dictionary<long, (Collider2D a, Collider2D b, bool trigger)>();
            contactOrder = new List<long>();
            Physics.Reset();
        }

        internal static void Step(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            Dictionary<object, Rigidbody2D> bodyOf = new Dictionary<object, Rigidbody2D>(ReferenceEqualityComparer.Instance);
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!bodyOf.ContainsKey(rb.gameObject))
                {
                    bodyOf[rb.gameObject] = rb;
                }
                if (rb.simulated)
                {
                    bodies.Add(rb);
                }
            }
            List<Collider2D> cols = new List<Collider2D>();
            List<Rigidbody2D> owners = new List<Rigidbody2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Rigidbody2D rb = null;
                for (Transform t = c.transform; t != null && rb == null; t = t.parent)
                {
                    bodyOf.TryGetValue(t.gameObject, out rb);
                }
                if (rb != null && !rb.simulated)
                {
                    continue;
                }
                cols.Add(c);
                owners.Add(rb);
            }
            float fastest = 0f;
            foreach (Rigidbody2D rb in bodies)
            {
                if (!rb.isKinematic)
                {
                    float invMass = 1f / rb.mass;
                    rb.velocity += (gravity * rb.gravityScale + rb.force * invMass) * dt;
                    if (rb.torque != 0f)
                    {
                        rb.angularVelocity += rb.torque / rb.Inertia() * Mathf.Rad2Deg * dt;
                    }
                    rb.angularVelocity *= 1f / (1f + dt * AngularDrag);
                }
                if (Hinged(rb))
                {
                    rb.velocity = Vector2.zero;
                }
                rb.force = Vector2.zero;
                rb.torque = 0f;
                fastest = Mathf.Max(fastest, rb.velocity.magnitude);
            }
            float smallest = float.MaxValue;
            for (int i = 0; i < cols.Count; i++)
            {
                cols[i].UpdateWorldShape();
                if (owners[i] != null && !owners[i].isKinematic)
                {
                    float size = cols[i].isBox ? Mathf.Min(cols[i].halfX, cols[i].halfY) : cols[i].worldRadius;
                    smallest = Mathf.Min(smallest, Mathf.Max(size, 0.02f));
                }
            }
            int substeps = 1;
            if (smallest < float.MaxValue)
            {
                substeps = Mathf.Clamp(Mathf.CeilToInt(fastest * dt / (0.5f * smallest)), 1, MaxSubsteps);
            }
            float h = dt / substeps;
            Dictionary<long, (Collider2D a, Collider2D b, bool trigger, Vector2 normal, Vector2 point, Vector2 relative)> touching = new Dictionary<long, (Collider2D a, Collider2D b, bool trigger, Vector2 normal, Vector2 point, Vector2 relative)>();
            List<long> touchOrder = new List<long>();
            for (int s = 0; s < substeps; s++)
            {
                foreach (Rigidbody2D rb in bodies)
                {
                    if (!rb)
                    {
                        continue;
                    }
                    if (rb.velocity != Vector2.zero)
                    {
                        rb.position += rb.velocity * h;
                    }
                    if (rb.angularVelocity != 0f)
                    {
                        rb.rotation += rb.angularVelocity * h;
                    }
                }
                for (int i = 0; i < cols.Count; i++)
                {
                    if (owners[i] != null && cols[i])
                    {
                        cols[i].UpdateWorldShape();
                    }
                }
                Detect(cols, owners, touching, touchOrder);
            }
            Dispatch(touching, touchOrder);
        }

        static void Detect(List<Collider2D> cols, List<Rigidbody2D> owners, Dictionary<long, (Collider2D a, Collider2D b, bool trigger, Vector2 normal, Vector2 point, Vector2 relative)> touching, List<long> touchOrder)
        {
            int count = cols.Count;
            float[] minX = new float[count];
            float[] minY = new float[count];
            float[] maxX = new float[count];
            float[] maxY = new float[count];
            int[] order = new int[count];
            for (int i = 0; i < count; i++)
            {
                cols[i].Bounds(ContactSkin, out minX[i], out minY[i], out maxX[i], out maxY[i]);
                order[i] = i;
            }
            float[] keys = (float[])minX.Clone();
            Array.Sort(keys, order);
            for (int ai = 0; ai < count; ai++)
            {
                int i = order[ai];
                for (int bi = ai + 1; bi < count; bi++)
                {
                    int j = order[bi];
                    if (minX[j] > maxX[i])
                    {
                        break;
                    }
                    if (minY[j] > maxY[i] || minY[i] > maxY[j])
                    {
                        continue;
                    }
                    int first = Math.Min(i, j);
                    int second = Math.Max(i, j);
                    TestPair(cols[first], owners[first], cols[second], owners[second], cols, owners, touching, touchOrder);
                }
            }
        }

        static void TestPair(Collider2D a, Rigidbody2D rbA, Collider2D b, Rigidbody2D rbB, List<Collider2D> cols, List<Rigidbody2D> owners, Dictionary<long, (Collider2D a, Collider2D b, bool trigger, Vector2 normal, Vector2 point, Vector2 relative)> touching, List<long> touchOrder)
        {
            if ((rbA == null && rbB == null) || !a || !b)
            {
                return;
            }
            if ((rbA != null && ReferenceEquals(rbA, rbB)) || ReferenceEquals(a.gameObject, b.gameObject))
            {
                return;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            bool dynA = rbA != null && !rbA.isKinematic && !Hinged(rbA);
            bool dynB = rbB != null && !rbB.isKinematic && !Hinged(rbB);
            if (!trigger && !dynA && !dynB)
            {
                return;
            }
            long key = PairKey(a, b);
            if (ignored.Contains(key))
            {
                return;
            }
            float gap = Gap(a, b, out Vector2 n, out Vector2 point);
            if (gap >= (trigger ? 0f : ContactSkin))
            {
                return;
            }
            Vector2 vA = rbA != null ? rbA.velocity : Vector2.zero;
            Vector2 vB = rbB != null ? rbB.velocity : Vector2.zero;
            if (!touching.ContainsKey(key))
            {
                touching[key] = (a, b, trigger, n, point, vB - vA);
                touchOrder.Add(key);
            }
            if (trigger)
            {
                return;
            }
            float invA = dynA ? 1f / rbA.mass : 0f;
            float invB = dynB ? 1f / rbB.mass : 0f;
            float invSum = invA + invB;
            if (gap < 0f)
            {
                float depth = -gap;
                if (invA > 0f)
                {
                    Push(rbA, n * (-depth * invA / invSum), cols, owners);
                }
                if (invB > 0f)
                {
                    Push(rbB, n * (depth * invB / invSum), cols, owners);
                }
            }
            float approach = Vector2.Dot(vB - vA, n);
            if (approach < 0f)
            {
                float e = 0f;
                if (-approach >= VelocityThreshold)
                {
                    e = Mathf.Max(Bounciness(a), Bounciness(b));
                }
                float impulse = -(1f + e) * approach / invSum;
                if (invA > 0f)
                {
                    rbA.velocity = vA - n * (impulse * invA);
                }
                if (invB > 0f)
                {
                    rbB.velocity = vB + n * (impulse * invB);
                }
                Spin(rbA, point, n * -impulse);
                Spin(rbB, point, n * impulse);
                Rub(rbA, invA, rbB, invB, point, n, impulse);
            }
        }

        static void Rub(Rigidbody2D rbA, float invA, Rigidbody2D rbB, float invB, Vector2 point, Vector2 n, float normalImpulse)
        {
            Vector2 t = new Vector2(-n.y, n.x);
            Vector2 rA = invA > 0f ? point - rbA.position : Vector2.zero;
            Vector2 rB = invB > 0f ? point - rbB.position : Vector2.zero;
            float iA = invA > 0f ? 1f / rbA.Inertia() : 0f;
            float iB = invB > 0f ? 1f / rbB.Inertia() : 0f;
            float armA = rA.x * t.y - rA.y * t.x;
            float armB = rB.x * t.y - rB.y * t.x;
            float slip = Vector2.Dot(PointVelocity(rbB, rB) - PointVelocity(rbA, rA), t);
            float limit = DefaultFriction * normalImpulse;
            float impulse = Mathf.Clamp(-slip / (invA + invB + iA * armA * armA + iB * armB * armB), -limit, limit);
            if (invA > 0f)
            {
                rbA.velocity -= t * (impulse * invA);
                rbA.angularVelocity -= iA * armA * impulse * Mathf.Rad2Deg;
            }
            if (invB > 0f)
            {
                rbB.velocity += t * (impulse * invB);
                rbB.angularVelocity += iB * armB * impulse * Mathf.Rad2Deg;
            }
            Spin(rbA, point, t * -impulse);
            Spin(rbB, point, t * impulse);
        }

        static Vector2 PointVelocity(Rigidbody2D rb, Vector2 arm)
        {
            return rb != null ? rb.velocity + new Vector2(-arm.y, arm.x) * (rb.angularVelocity * Mathf.Deg2Rad) : Vector2.zero;
        }

        static bool Hinged(Rigidbody2D rb)
        {
            HingeJoint2D hinge = rb.GetComponent<HingeJoint2D>();
            return hinge != null && hinge.enabled;
        }

        static void Spin(Rigidbody2D rb, Vector2 point, Vector2 impulse)
        {
            if (rb != null && !rb.isKinematic && Hinged(rb))
            {
                Vector2 arm = point - rb.position;
                rb.angularVelocity += (arm.x * impulse.y - arm.y * impulse.x) / rb.Inertia() * Mathf.Rad2Deg;
            }
        }

        static void Push(Rigidbody2D rb, Vector2 delta, List<Collider2D> cols, List<Rigidbody2D> owners)
        {
            rb.position += delta;
            for (int i = 0; i < cols.Count; i++)
            {
                if (ReferenceEquals(owners[i], rb) && cols[i])
                {
                    cols[i].UpdateWorldShape();
                }
            }
        }

        static float Bounciness(Collider2D c)
        {
            return c.sharedMaterial != null ? c.sharedMaterial.bounciness : 0f;
        }

        static void Dispatch(Dictionary<long, (Collider2D a, Collider2D b, bool trigger, Vector2 normal, Vector2 point, Vector2 relative)> touching, List<long> touchOrder)
        {
            Dictionary<long, (Collider2D a, Collider2D b, bool trigger)> previous = contacts;
            List<long> previousOrder = contactOrder;
            contacts = new Dictionary<long, (Collider2D a, Collider2D b, bool trigger)>();
            contactOrder = new List<long>();
            List<Action> messages = new List<Action>();
            foreach (long key in touchOrder)
            {
                var t = touching[key];
                string phase = "Enter";
                if (previous.TryGetValue(key, out var old))
                {
                    if (old.trigger == t.trigger)
                    {
                        phase = "Stay";
                    }
                    else
                    {
                        messages.Add(() => SendExit(old.a, old.b, old.trigger));
                    }
                }
                contacts[key] = (t.a, t.b, t.trigger);
                contactOrder.Add(key);
                messages.Add(() => Send(t.a, t.b, t.trigger, phase, t.normal, t.point, t.relative, true));
            }
            foreach (long key in previousOrder)
            {
                if (!contacts.ContainsKey(key))
                {
                    var old = previous[key];
                    messages.Add(() => SendExit(old.a, old.b, old.trigger));
                }
            }
            foreach (Action message in messages)
            {
                message();
            }
        }

        static void SendExit(Collider2D a, Collider2D b, bool trigger)
        {
            if (!a || !b)
            {
                return;
            }
            Rigidbody2D rbA = a.attachedRigidbody;
            Rigidbody2D rbB = b.attachedRigidbody;
            Vector2 relative = (rbB != null ? rbB.velocity : Vector2.zero) - (rbA != null ? rbA.velocity : Vector2.zero);
            Send(a, b, trigger, "Exit", Vector2.zero, Vector2.zero, relative, false);
        }

        static void Send(Collider2D a, Collider2D b, bool trigger, string phase, Vector2 normal, Vector2 point, Vector2 relative, bool withContact)
        {
            if (trigger)
            {
                string name = "OnTrigger" + phase + "2D";
                SendTo(a, name, b);
                SendTo(b, name, a);
                return;
            }
            string message = "OnCollision" + phase + "2D";
            if (a && b)
            {
                SendTo(a, message, MakeCollision(b, -normal, point, relative, withContact));
            }
            if (a && b)
            {
                SendTo(b, message, MakeCollision(a, normal, point, -relative, withContact));
            }
        }

        static Collision2D MakeCollision(Collider2D other, Vector2 normal, Vector2 point, Vector2 relative, bool withContact)
        {
            Collision2D collision = new Collision2D();
            collision.incomingCollider = other;
            collision.incomingRigidbody = other.attachedRigidbody;
            collision.velocity = relative;
            if (withContact)
            {
                ContactPoint2D contact = new ContactPoint2D();
                contact.contactPoint = point;
                contact.contactNormal = normal;
                collision.contactPoints = new[] { contact };
            }
            return collision;
        }

        static void SendTo(Collider2D self, string message, object argument)
        {
            if (!self)
            {
                return;
            }
            GameObject go = self.gameObject;
            Rigidbody2D rb = self.attachedRigidbody;
            if (go && go.activeInHierarchy)
            {
                go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
            if (rb && rb.gameObject && !ReferenceEquals(rb.gameObject, go) && rb.gameObject.activeInHierarchy)
            {
                rb.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        static long PairKey(Collider2D a, Collider2D b)
        {
            int idA = PhysicsId(a);
            int idB = PhysicsId(b);
            int low = Math.Min(idA, idB);
            int high = Math.Max(idA, idB);
            return ((long)low << 32) | (uint)high;
        }

        static int PhysicsId(Collider2D c)
        {
            if (c.physicsId == 0)
            {
                c.physicsId = ++nextPhysicsId;
            }
            return c.physicsId;
        }

        static List<Collider2D> QueryColliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (c.isTrigger && !raycastsHitTriggers))
                {
                    continue;
                }
                c.UpdateWorldShape();
                found.Add(c);
            }
            return found;
        }

        static bool Simulated(Collider2D c)
        {
            Rigidbody2D rb = c.attachedRigidbody;
            return rb == null || rb.simulated;
        }

        static RaycastHit2D Cast(Vector2 origin, float radius, Vector2 direction, float distance)
        {
            float length = direction.magnitude;
            Vector2 dir = length > 1e-9f ? direction / length : Vector2.zero;
            float maxT = float.IsPositiveInfinity(distance) ? InfiniteCast : Mathf.Max(distance, 0f);
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (Collider2D c in QueryColliders())
            {
                float t;
                Vector2 normal;
                Vector2 point;
                float gap = CircleGap(c, origin, radius, out Vector2 outward, out Vector2 surface);
                if (gap < 0f)
                {
                    t = 0f;
                    if (radius > 0f)
                    {
                        normal = outward;
                        point = surface;
                    }
                    else
                    {
                        normal = -dir;
                        point = origin;
                    }
                }
                else if (dir == Vector2.zero || !SweepCircle(c, origin, radius, dir, maxT, out t, out normal))
                {
                    continue;
                }
                else
                {
                    point = origin + dir * t - normal * radius;
                }
                if (t < bestT && Simulated(c))
                {
                    bestT = t;
                    best.hitCollider = c;
                    best.hitNormal = normal;
                    best.hitPoint = point;
                    best.hitCentroid = origin + dir * t;
                    best.hitFraction = maxT > 0f ? t / maxT : 0f;
                }
            }
            return best;
        }

        static bool SweepCircle(Collider2D c, Vector2 origin, float radius, Vector2 dir, float maxT, out float t, out Vector2 normal)
        {
            t = float.MaxValue;
            normal = Vector2.zero;
            if (!c.isBox)
            {
                return RayCircle(origin, dir, c.worldCenter, c.worldRadius + radius, maxT, out t, out normal);
            }
            Vector2 d = origin - c.worldCenter;
            Vector2 localOrigin = new Vector2(Vector2.Dot(d, c.axisX), Vector2.Dot(d, c.axisY));
            Vector2 localDir = new Vector2(Vector2.Dot(dir, c.axisX), Vector2.Dot(dir, c.axisY));
            bool hit = false;
            float candidate;
            Vector2 n;
            if (RayBox(localOrigin, localDir, c.halfX + radius, c.halfY, maxT, out candidate, out n) && candidate < t)
            {
                t = candidate;
                normal = n;
                hit = true;
            }
            if (radius > 0f)
            {
                if (RayBox(localOrigin, localDir, c.halfX, c.halfY + radius, maxT, out candidate, out n) && candidate < t)
                {
                    t = candidate;
                    normal = n;
                    hit = true;
                }
                for (int corner = 0; corner < 4; corner++)
                {
                    Vector2 center = new Vector2(corner % 2 == 0 ? c.halfX : -c.halfX, corner < 2 ? c.halfY : -c.halfY);
                    if (RayCircle(localOrigin, localDir, center, radius, maxT, out candidate, out n) && candidate < t)
                    {
                        t = candidate;
                        normal = n;
                        hit = true;
                    }
                }
            }
            if (hit)
            {
                normal = c.axisX * normal.x + c.axisY * normal.y;
            }
            return hit;
        }

        static bool RayCircle(Vector2 origin, Vector2 dir, Vector2 center, float radius, float maxT, out float t, out Vector2 normal)
        {
            t = 0f;
            normal = Vector2.zero;
            Vector2 m = origin - center;
            float b = Vector2.Dot(m, dir);
            float c = Vector2.Dot(m, m) - radius * radius;
            if (c <= 0f)
            {
                return false;
            }
            float disc = b * b - c;
            if (b > 0f || disc < 0f)
            {
                return false;
            }
            t = -b - Mathf.Sqrt(disc);
            if (t < 0f || t > maxT)
            {
                return false;
            }
            normal = (origin + dir * t - center) / radius;
            return true;
        }

        static bool RayBox(Vector2 origin, Vector2 dir, float hx, float hy, float maxT, out float t, out Vector2 normal)
        {
            t = 0f;
            normal = Vector2.zero;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            Vector2 enterNormal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y;
                float d = axis == 0 ? dir.x : dir.y;
                float half = axis == 0 ? hx : hy;
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < -half || o > half)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-half - o) / d;
                float t2 = (half - o) / d;
                float sign = -1f;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                    sign = 1f;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    enterNormal = axis == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign);
                }
                exit = Mathf.Min(exit, t2);
            }
            if (enter > exit || enter < 0f || enter > maxT || float.IsNegativeInfinity(enter))
            {
                return false;
            }
            t = enter;
            normal = enterNormal;
            return true;
        }

        static float Gap(Collider2D a, Collider2D b, out Vector2 normal, out Vector2 point)
        {
            if (!a.isBox && !b.isBox)
            {
                return CircleCircle(a.worldCenter, a.worldRadius, b.worldCenter, b.worldRadius, out normal, out point);
            }
            if (a.isBox && b.isBox)
            {
                return BoxBox(a.worldCenter, a.axisX, a.axisY, a.halfX, a.halfY, b.worldCenter, b.axisX, b.axisY, b.halfX, b.halfY, out normal, out point);
            }
            if (a.isBox)
            {
                return CircleBox(a.worldCenter, a.axisX, a.axisY, a.halfX, a.halfY, b.worldCenter, b.worldRadius, out normal, out point);
            }
            float gap = CircleBox(b.worldCenter, b.axisX, b.axisY, b.halfX, b.halfY, a.worldCenter, a.worldRadius, out Vector2 n, out point);
            normal = -n;
            return gap;
        }

        static float CircleGap(Collider2D c, Vector2 center, float radius, out Vector2 normal, out Vector2 point)
        {
            if (c.isBox)
            {
                return CircleBox(c.worldCenter, c.axisX, c.axisY, c.halfX, c.halfY, center, radius, out normal, out point);
            }
            return CircleCircle(c.worldCenter, c.worldRadius, center, radius, out normal, out point);
        }

        static float CircleCircle(Vector2 ca, float ra, Vector2 cb, float rb, out Vector2 normal, out Vector2 point)
        {
            Vector2 d = cb - ca;
            float dist = d.magnitude;
            normal = dist > 1e-9f ? d / dist : Vector2.up;
            point = ca + normal * ra;
            return dist - ra - rb;
        }

        static float CircleBox(Vector2 c, Vector2 u, Vector2 v, float hx, float hy, Vector2 center, float radius, out Vector2 normal, out Vector2 point)
        {
            Vector2 d = center - c;
            float lx = Vector2.Dot(d, u);
            float ly = Vector2.Dot(d, v);
            if (Mathf.Abs(lx) > hx || Mathf.Abs(ly) > hy)
            {
                float qx = Mathf.Clamp(lx, -hx, hx);
                float qy = Mathf.Clamp(ly, -hy, hy);
                Vector2 q = c + u * qx + v * qy;
                Vector2 away = center - q;
                float dist = away.magnitude;
                normal = dist > 1e-9f ? away / dist : u;
                point = q;
                return dist - radius;
            }
            float dx = hx - Mathf.Abs(lx);
            float dy = hy - Mathf.Abs(ly);
            if (dx < dy)
            {
                float sx = lx < 0f ? -1f : 1f;
                normal = u * sx;
                point = c + u * (sx * hx) + v * ly;
                return -(dx + radius);
            }
            float sy = ly < 0f ? -1f : 1f;
            normal = v * sy;
            point = c + u * lx + v * (sy * hy);
            return -(dy + radius);
        }

        static float BoxBox(Vector2 ca, Vector2 ua, Vector2 va, float hxa, float hya, Vector2 cb, Vector2 ub, Vector2 vb, float hxb, float hyb, out Vector2 normal, out Vector2 point)
        {
            Vector2 d = cb - ca;
            float best = float.NegativeInfinity;
            normal = Vector2.up;
            for (int i = 0; i < 4; i++)
            {
                Vector2 axis = i == 0 ? ua : i == 1 ? va : i == 2 ? ub : vb;
                float ra = hxa * Mathf.Abs(Vector2.Dot(ua, axis)) + hya * Mathf.Abs(Vector2.Dot(va, axis));
                float rb = hxb * Mathf.Abs(Vector2.Dot(ub, axis)) + hyb * Mathf.Abs(Vector2.Dot(vb, axis));
                float along = Vector2.Dot(d, axis);
                float separation = Mathf.Abs(along) - ra - rb;
                if (separation > best)
                {
                    best = separation;
                    normal = along < 0f ? -axis : axis;
                }
            }
            Vector2 sum = Vector2.zero;
            int inside = 0;
            for (int k = 0; k < 4; k++)
            {
                float sx = k % 2 == 0 ? 1f : -1f;
                float sy = k < 2 ? 1f : -1f;
                Vector2 cornerA = ca + ua * (sx * hxa) + va * (sy * hya);
                if (Contains(cb, ub, vb, hxb, hyb, cornerA))
                {
                    sum += cornerA;
                    inside++;
                }
                Vector2 cornerB = cb + ub * (sx * hxb) + vb * (sy * hyb);
                if (Contains(ca, ua, va, hxa, hya, cornerB))
                {
                    sum += cornerB;
                    inside++;
                }
            }
            if (inside > 0)
            {
                point = sum / inside;
            }
            else
            {
                float reachA = hxa * Mathf.Abs(Vector2.Dot(ua, normal)) + hya * Mathf.Abs(Vector2.Dot(va, normal));
                point = ca + normal * (reachA + best * 0.5f);
            }
            return best;
        }

        static bool Contains(Vector2 c, Vector2 u, Vector2 v, float hx, float hy, Vector2 p)
        {
            Vector2 d = p - c;
            return Mathf.Abs(Vector2.Dot(d, u)) <= hx + ContactSkin && Mathf.Abs(Vector2.Dot(d, v)) <= hy + ContactSkin;
        }
    }
}
