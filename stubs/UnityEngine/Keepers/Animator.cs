// Stand-in for Unity's UnityEngine.Animator (headless; not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        const float StateLength = 1f;
        static readonly Dictionary<int, string> stateNames = new Dictionary<int, string>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string stateName;
        int stateHash;
        float stateTime;
        float clockAt = Time.time;
        float playbackSpeed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed
        {
            get { return playbackSpeed; }
            set
            {
                Advance();
                playbackSpeed = value;
            }
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Enter(stateName, stateHash, 0f);
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && value is bool b && b;
        }

        public int GetInteger(string name)
        {
            return parameters.TryGetValue(name, out object value) && value is int i ? i : 0;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out object value) && value is float f ? f : 0f;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(Hash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateNameHash == 0)
            {
                stateNameHash = stateHash;
            }
            stateNames.TryGetValue(stateNameHash, out string name);
            bool sameState = stateNameHash == stateHash;
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (sameState)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            Enter(name, stateNameHash, normalizedTime);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(stateName, layer, normalizedTime);
        }

        public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(stateNameHash, layer, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return new AnimatorStateInfo(stateName, stateHash, stateTime / StateLength, StateLength);
        }

        internal override void ResetState()
        {
            base.ResetState();
            parameters = new Dictionary<string, object>();
            stateName = null;
            stateHash = 0;
            stateTime = 0f;
            clockAt = Time.time;
        }

        internal override void OnEnabledChanged(bool value)
        {
            if (!value)
            {
                stateTime += Elapsed() * playbackSpeed;
            }
            clockAt = Time.time;
        }

        void Enter(string name, int hash, float normalizedTime)
        {
            stateName = name;
            stateHash = hash;
            stateTime = normalizedTime * StateLength;
            clockAt = Time.time;
        }

        internal override void OnBecameActive()
        {
            stateTime = 0f;
            clockAt = Time.time;
        }

        void Advance()
        {
            if (isActiveAndEnabled)
            {
                stateTime += Elapsed() * playbackSpeed;
            }
            clockAt = Time.time;
        }

        float Elapsed()
        {
            return Mathf.Max(0f, Time.time - clockAt);
        }

        static int Hash(string name)
        {
            if (name == null)
            {
                return 0;
            }
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            int result = (int)hash;
            lock (stateNames)
            {
                stateNames[result] = name;
            }
            return result;
        }
    }
}
