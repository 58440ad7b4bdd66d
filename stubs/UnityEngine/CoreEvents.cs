// Stand-in for Unity's UnityEngine.Events (engine is not available here): UnityEvent with runtime listeners and persistent (inspector-wired) calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unlike Unity's UnityEvent, this stub has no RemoveListener, so a runtime listener stays
    /// until RemoveAllListeners clears every one of them.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        internal class Call { public Object target; public MethodInfo method; public object arg; public bool hasArg; }
        internal List<Call> calls = new List<Call>();
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() => listeners.Clear();
        internal void AddPersistent(Object target, MethodInfo m, object arg) =>
            calls.Add(new Call { target = target, method = m, arg = arg, hasArg = m.GetParameters().Length == 1 && arg != null });

        internal void Fire(object[] args, Action<Delegate> runListener)
        {
            foreach (Call c in calls.ToList())
            {
                if (!c.target) continue;
                int n = c.method.GetParameters().Length;
                try { c.method.Invoke(c.target, c.hasArg ? new[] { c.arg } : n == 1 && args.Length == 1 ? args : n == 1 ? new object[] { null } : null); }
                catch (Exception e) { Engine.Report(e); }
            }
            foreach (Delegate d in listeners.ToList())
                try { runListener(d); } catch (Exception e) { Engine.Report(e); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => Fire(Array.Empty<object>(), d => ((UnityAction)d)());
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => Fire(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
    }
}
