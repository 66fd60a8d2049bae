// Stand-in for UnityEngine.MonoBehaviour (Unity engine): coroutines, Invoke and the Unity messages,
// which the EngineLoop finds by name on the runtime type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

        internal class PendingInvoke
        {
            public string method;
            public float at;
            public float rate;
        }

        public bool useGUILayout = true;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // No check on the GameObject's active state is made here, while Unity refuses to start
            // a coroutine on an inactive GameObject and logs an error.
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return StartCoroutine((IEnumerator)r);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) { routine.done = true; coroutines.Remove(routine); }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.Root == routine) StopCoroutine(c);
        }

        public void StopCoroutine(string methodName)
        {
            // Matches on the runtime type name of each running enumerator, so coroutines started
            // from an IEnumerator stop too, whereas Unity stops only those started by this name
            // through a string overload.
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Root != null && c.Root.GetType().Name.Contains("<" + methodName + ">")) StopCoroutine(c);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) StopCoroutine(c);
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { invokes.Clear(); }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

        public bool IsInvoking() { return invokes.Count > 0; }

        public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }
    }

    /// <summary>Finds and sends the Unity messages by name, most-derived first, private included.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            lock (cache)
            {
                MethodInfo found;
                if (cache.TryGetValue(key, out found)) return found;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
                cache[key] = found;
                return found;
            }
        }

        /// <summary>Runs the message once; a thrown exception is logged, as Unity does.</summary>
        public static bool Send(MonoBehaviour target, string name, object arg, bool hasArg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { hasArg || arg != null ? arg : DefaultOf(ps[0].ParameterType) };
            try
            {
                object r = m.Invoke(target, args);
                IEnumerator routine = r as IEnumerator;
                if (routine != null) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        public static bool Send(MonoBehaviour target, string name) { return Send(target, name, null, false); }

        private static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
    }
}
