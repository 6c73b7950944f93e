// Stand-in for Stan's Assets' SA_Singleton: one instance, kept across scene loads (headless; not the real thing).
using UnityEngine;

public abstract class SA_Singleton<T> : EventDispatcher where T : EventDispatcher
{
    static T current;

    public static T instance
    {
        get
        {
            if (current == null)
            {
                current = Object.FindObjectOfType<T>();
                if (current == null)
                {
                    current = new GameObject(typeof(T).Name).AddComponent<T>();
                    Object.DontDestroyOnLoad(current.gameObject);
                }
            }
            return current;
        }
    }
}
