// Stand-in for Unity's UnityEngine.Physics (headless; not the real engine).
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (box.enabled && box.gameObject.activeInHierarchy && box.Segment(start, end, out float enter))
                {
                    return true;
                }
            }
            return false;
        }

        internal static Collider PickAt(Vector2 worldPoint)
        {
            const float Reach = 100000f;
            Vector3 start = new Vector3(worldPoint.x, worldPoint.y, -Reach);
            Vector3 end = new Vector3(worldPoint.x, worldPoint.y, Reach);
            BoxCollider nearest = null;
            float nearestEnter = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (box.enabled && box.gameObject.activeInHierarchy && box.Segment(start, end, out float enter) && enter < nearestEnter)
                {
                    nearest = box;
                    nearestEnter = enter;
                }
            }
            return nearest;
        }

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
        }
    }
}
