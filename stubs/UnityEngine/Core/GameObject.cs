// Stand-in for Unity's UnityEngine.GameObject (headless; not the real engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isSelfActive = true;
        internal bool inScene;
        internal bool keepOnLoad;
        readonly Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            tag = "Untagged";
            ownTransform = new Transform();
            ownTransform.go = this;
            components.Add(ownTransform);
            if (register && !Host.composingAsset)
            {
                Host.Register(this);
            }
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return isSelfActive; }
        }

        public bool activeInHierarchy
        {
            get { return isSelfActive && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (isSelfActive == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            isSelfActive = value;
            if (!inScene || wasActive == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                AwakeTree();
            }
            else
            {
                DisableTree();
            }
        }

        internal void AwakeTree()
        {
            if (!inScene || !activeInHierarchy || Host.composingScene)
            {
                return;
            }
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    mb.Activate();
                }
                else if (c is Behaviour b && !b.destroyed)
                {
                    b.OnBecameActive();
                }
            }
            foreach (Transform child in ownTransform.children.ToList())
            {
                child.gameObject.AwakeTree();
            }
        }

        internal void DisableTree()
        {
            foreach (Transform child in ownTransform.children.ToList())
            {
                if (child.gameObject.isSelfActive)
                {
                    child.gameObject.DisableTree();
                }
            }
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    mb.Deactivate();
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (inScene && activeInHierarchy && !Host.composingScene)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Activate();
                }
                else if (c is Behaviour b)
                {
                    b.OnBecameActive();
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in ownTransform.children)
            {
                if (!child.destroyed)
                {
                    child.gameObject.CollectInChildren(found, includeInactive);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentsInParent<T>().FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    found.AddRange(t.gameObject.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && Messages.Send(mb, methodName, value))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Host.Objects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
                {
                    Transform found = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1)
                    {
                        return root;
                    }
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                return null;
            }
            return Host.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Objects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in ownTransform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            bool wasActive = inScene && activeInHierarchy;
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.DestroyBehaviour(wasActive);
                }
            }
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            if (ownTransform.parent != null)
            {
                ownTransform.parent.children.Remove(ownTransform);
            }
            Host.Unregister(this);
            destroyed = true;
        }
    }
}
