// Stand-in for Unity's UnityEngine.MonoBehaviour (headless; not the real engine).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enabledCalled;
        internal List<Coroutine> routines = new List<Coroutine>();
        internal List<(string method, float time)> invokes = new List<(string, float)>();

        internal override void ResetState()
        {
            base.ResetState();
            awoken = false;
            started = false;
            enabledCalled = false;
            routines = new List<Coroutine>();
            invokes = new List<(string, float)>();
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake", null);
            }
            if (enabled && !enabledCalled && !destroyed && go.activeInHierarchy)
            {
                enabledCalled = true;
                Messages.Send(this, "OnEnable", null);
            }
        }

        internal void Deactivate()
        {
            if (enabledCalled)
            {
                enabledCalled = false;
                Messages.Send(this, "OnDisable", null);
            }
            StopAllCoroutines();
        }

        internal override void OnEnabledChanged(bool value)
        {
            if (destroyed || go == null || !go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Activate();
            }
            else if (enabledCalled)
            {
                enabledCalled = false;
                Messages.Send(this, "OnDisable", null);
            }
        }

        internal void DestroyBehaviour(bool wasActive)
        {
            if (destroyed)
            {
                return;
            }
            if (wasActive && enabledCalled)
            {
                enabledCalled = false;
                Messages.Send(this, "OnDisable", null);
            }
            StopAllCoroutines();
            invokes.Clear();
            if (awoken)
            {
                Messages.Send(this, "OnDestroy", null);
            }
        }

        internal bool Runs
        {
            get { return !destroyed && enabled && awoken && go.inScene && go.activeInHierarchy; }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine, null);
            if (destroyed || go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            routines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo method = Messages.Find(GetType(), methodName).FirstOrDefault();
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in routines.Where(c => c.Owns(routine)).ToList())
            {
                c.Stop();
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.Where(c => c.methodName == methodName).ToList())
            {
                c.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToList())
            {
                c.Stop();
            }
            routines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, Time.time + time));
        }

        internal void RunInvokes()
        {
            if (invokes.Count == 0 || destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var invoke in invokes.ToList())
            {
                if (invoke.time > Time.time || !invokes.Contains(invoke))
                {
                    continue;
                }
                invokes.Remove(invoke);
                Messages.Send(this, invoke.method, null);
                if (destroyed)
                {
                    return;
                }
            }
        }
    }
}
