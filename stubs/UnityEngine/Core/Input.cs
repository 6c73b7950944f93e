// Stand-in for Unity's UnityEngine.Input (headless; not the real engine).
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] heldLastFrame = new bool[3];
        static readonly bool[] wanted = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return held[button] && !heldLastFrame[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !held[button] && heldLastFrame[button];
        }

        internal static void SetButton(int button, bool pressed)
        {
            wanted[button] = pressed;
        }

        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                held[i] = wanted[i];
            }
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                heldLastFrame[i] = held[i];
            }
        }

        internal static void Reset()
        {
            for (int i = 0; i < held.Length; i++)
            {
                held[i] = false;
                heldLastFrame[i] = false;
                wanted[i] = false;
            }
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }
}
