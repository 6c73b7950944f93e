// Stand-in for Unity's UnityEngine.ParticleSystem (headless; not the real engine).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Clear()
        {
        }

        internal override void ResetState()
        {
            base.ResetState();
            playing = false;
        }
    }
}
