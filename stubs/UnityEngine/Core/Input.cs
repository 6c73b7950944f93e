// Stand-in for Unity's UnityEngine.Input (headless; not the real engine).
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] heldLastFrame = new bool[3];
        static readonly bool[] wanted = new bool[3];
        static readonly System.Collections.Generic.HashSet<KeyCode> keysWanted = new System.Collections.Generic.HashSet<KeyCode>();
        static readonly System.Collections.Generic.HashSet<KeyCode> keysDown = new System.Collections.Generic.HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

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

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void PressKey(KeyCode key)
        {
            keysWanted.Add(key);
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
            keysDown.Clear();
            keysDown.UnionWith(keysWanted);
            keysWanted.Clear();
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
            keysWanted.Clear();
            keysDown.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }
}
