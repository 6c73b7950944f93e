// Stand-in for Unity's UnityEngine.BoxCollider (headless; not the real engine).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal bool Segment(Vector3 start, Vector3 end, out float enter)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Quaternion rotation = t.rotation;
            Vector3 worldCenter = t.position + rotation * Vector3.Scale(center, scale);
            Vector3 half = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)) * 0.5f;
            Vector3[] axes = { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward };
            Vector3 from = start - worldCenter;
            Vector3 along = end - start;
            enter = 0f;
            float exit = 1f;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(from, axes[i]);
                float d = Vector3.Dot(along, axes[i]);
                float h = i == 0 ? half.x : i == 1 ? half.y : half.z;
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < -h || o > h)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-h - o) / d;
                float t2 = (h - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                enter = Mathf.Max(enter, t1);
                exit = Mathf.Min(exit, t2);
                if (enter > exit)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
