// Stand-in for Unity's UnityEngine.Screen (headless; not the real engine).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 640;

        public static int height { get; internal set; } = 960;

        public static bool fullScreen { get; set; }

        public static float dpi
        {
            get { return 160f; }
        }
    }
}
