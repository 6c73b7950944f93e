// Stand-in for Unity's UnityEngine.RuntimeAnimatorController (headless; not the real engine).
// It holds the states, their StateMachineBehaviours and end-of-clip messages, and the transitions
// (on a trigger, or at the end of a state when the trigger is null) that the host gives it through Host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class State
        {
            internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            internal string endMessage;
        }

        internal readonly Dictionary<string, State> states = new Dictionary<string, State>();
        internal readonly List<(string from, string trigger, string to)> transitions = new List<(string, string, string)>();
        internal string defaultState;

        internal State Find(string name)
        {
            return name != null && states.TryGetValue(name, out State state) ? state : null;
        }

        internal string Next(string from, string trigger)
        {
            foreach (var t in transitions)
            {
                if (t.trigger == trigger && (t.from == from || (t.from == null && trigger != null && t.to != from)))
                {
                    return t.to;
                }
            }
            return null;
        }
    }
}
