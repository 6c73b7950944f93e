// Stand-in for Unity's UnityEngine.AnimatorStateInfo (headless; not the real engine).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string stateName;
        readonly int pathHash;
        readonly float time;
        readonly float stateLength;

        internal AnimatorStateInfo(string stateName, int pathHash, float normalizedTime, float length)
        {
            this.stateName = stateName;
            this.pathHash = pathHash;
            time = normalizedTime;
            stateLength = length;
        }

        public float normalizedTime
        {
            get { return time; }
        }

        public float length
        {
            get { return stateLength; }
        }

        public int fullPathHash
        {
            get { return pathHash; }
        }

        public bool IsName(string name)
        {
            if (stateName == null || name == null)
            {
                return false;
            }
            return name == stateName || name.EndsWith("." + stateName) || stateName.EndsWith("." + name);
        }
    }
}
