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
        HashSet<string> triggers = new HashSet<string>();
        bool changing;
        bool endSent;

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
            if (runtimeAnimatorController != null)
            {
                triggers.Add(name);
                Follow();
                return;
            }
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
            Follow();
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
            triggers = new HashSet<string>();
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
            bool wasChanging = changing;
            changing = true;
            CallBehaviours(false);
            stateName = name;
            stateHash = hash;
            stateTime = normalizedTime * StateLength;
            clockAt = Time.time;
            endSent = false;
            CallBehaviours(true);
            changing = wasChanging;
        }

        void CallBehaviours(bool enter)
        {
            RuntimeAnimatorController.State state = runtimeAnimatorController?.Find(stateName);
            if (state == null)
            {
                return;
            }
            AnimatorStateInfo info = new AnimatorStateInfo(stateName, stateHash, stateTime / StateLength, StateLength);
            foreach (StateMachineBehaviour behaviour in state.behaviours)
            {
                if (enter)
                {
                    behaviour.OnStateEnter(this, info, 0);
                }
                else
                {
                    behaviour.OnStateExit(this, info, 0);
                }
            }
        }

        void Follow()
        {
            RuntimeAnimatorController controller = runtimeAnimatorController;
            if (changing || controller == null)
            {
                return;
            }
            if (stateName == null && controller.defaultState != null)
            {
                Enter(controller.defaultState, Hash(controller.defaultState), 0f);
            }
            for (int i = 0; i < 16; i++)
            {
                string next = null;
                foreach (string trigger in triggers)
                {
                    next = controller.Next(stateName, trigger);
                    if (next != null)
                    {
                        triggers.Remove(trigger);
                        break;
                    }
                }
                if (next == null)
                {
                    return;
                }
                Enter(next, Hash(next), 0f);
            }
        }

        internal void Tick()
        {
            RuntimeAnimatorController controller = runtimeAnimatorController;
            if (controller == null || !isActiveAndEnabled)
            {
                return;
            }
            Follow();
            Advance();
            if (stateTime < StateLength || endSent)
            {
                return;
            }
            endSent = true;
            string message = controller.Find(stateName)?.endMessage;
            if (message != null)
            {
                gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
            }
            string next = controller.Next(stateName, null);
            if (next != null)
            {
                Enter(next, Hash(next), 0f);
                Follow();
            }
        }

        internal override void OnBecameActive()
        {
            stateTime = 0f;
            clockAt = Time.time;
            if (runtimeAnimatorController != null)
            {
                stateName = null;
                stateHash = 0;
            }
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
