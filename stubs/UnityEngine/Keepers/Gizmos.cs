// Stand-in for Unity's UnityEngine.Gizmos: nothing is drawn (headless; not the real engine).
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
