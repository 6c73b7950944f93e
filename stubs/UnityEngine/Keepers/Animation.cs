// Stand-in for Unity's UnityEngine.Animation (headless; not the real engine).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        const float ClipLength = 1f;
        string clipName;
        bool playing;
        float startedAt;

        public bool isPlaying
        {
            get { return playing && Time.time - startedAt < ClipLength; }
        }

        public bool Play()
        {
            return Play(null);
        }

        public bool Play(string animation)
        {
            clipName = animation;
            playing = true;
            startedAt = Time.time;
            return true;
        }

        public void Stop()
        {
            playing = false;
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && clipName == name;
        }

        internal override void ResetState()
        {
            base.ResetState();
            clipName = null;
            playing = false;
        }
    }
}
