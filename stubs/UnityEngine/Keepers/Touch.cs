// Stand-in for Unity's UnityEngine.Touch (headless; not the real engine).
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public float deltaTime { get; set; }

        public int tapCount { get; set; }

        public TouchPhase phase { get; set; }
    }
}
