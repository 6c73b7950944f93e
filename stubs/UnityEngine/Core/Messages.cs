// Part of the stand-in for Unity's engine: calls script messages by name, as Unity does (headless; not the real engine).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly ConcurrentDictionary<(Type, string), MethodInfo[]> cache = new ConcurrentDictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Find(Type type, string name)
        {
            return cache.GetOrAdd((type, name), key =>
            {
                for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo[] found = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == key.Item2 && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
                    if (found.Length > 0)
                    {
                        return found;
                    }
                }
                return Array.Empty<MethodInfo>();
            });
        }

        internal static bool Has(MonoBehaviour target, string name)
        {
            return Find(target.GetType(), name).Length > 0;
        }

        internal static bool Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0)
            {
                return false;
            }
            MethodInfo method = Array.Find(methods, m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? methods[0];
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return true;
            }
            if (result is IEnumerator routine)
            {
                target.StartCoroutine(routine);
            }
            return true;
        }
    }
}
