// Stand-in for Unity's UnityEngine.AudioSource (headless; not the real engine).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }

        public bool mute { get; set; }

        public bool loop { get; set; }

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

        internal override void ResetState()
        {
            base.ResetState();
            playing = false;
        }
    }
}
