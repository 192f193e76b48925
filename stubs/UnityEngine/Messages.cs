// Stands in for the Unity engine (UnityEngine.dll): calls of script methods by name (engine messages,
// SendMessage, Invoke, StartCoroutine(string)) through reflection, logging what they throw as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        internal static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!cache.TryGetValue(type, out byName))
                cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                            list.Add(m);
                byName[name] = found = list.ToArray();
            }
            return found;
        }

        internal static bool Has(Object c, string name)
        {
            return Find(c.GetType(), name).Length > 0;
        }

        // Engine message with no argument (Awake, Start, Update, ...). Only scripts get them.
        internal static void Call(Object c, string name)
        {
            if (c is MonoBehaviour)
                Send(c, name, null);
        }

        // Calls the method by name with the argument (or none); an IEnumerator result runs as a coroutine.
        internal static bool Send(Object c, string name, object value)
        {
            MethodInfo m = Pick(c, name, value);
            if (m == null)
                return false;
            IEnumerator routine = Run(c, m, value) as IEnumerator;
            if (routine != null && c is MonoBehaviour)
                PlayerLoopHost.StartRoutine((MonoBehaviour)c, routine, name);
            return true;
        }

        // Used by StartCoroutine(string): returns what the method returns (null when there is none).
        internal static object Invoke(Object c, string name, object value)
        {
            MethodInfo m = Pick(c, name, value);
            return m == null ? null : Run(c, m, value);
        }

        // The method of that name taking the argument, else the one taking none.
        private static MethodInfo Pick(Object c, string name, object value)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in Find(c.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    return m;
                if (ps.Length == 0 && none == null)
                    none = m;
            }
            return none;
        }

        private static object Run(Object c, MethodInfo m, object value)
        {
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, c);
                return null;
            }
        }
    }
}
