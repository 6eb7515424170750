// Stand-in for UnityEngine.Events.UnityEvent and UnityAction (Unity engine; not available off Unity): runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        [NonSerialized] readonly List<TAction> calls = new List<TAction>();
        public void AddListener(TAction call) => calls.Add(call);
        /// <summary>
        /// Removes only the first copy of a listener added more than once, while Unity removes
        /// every copy of it.
        /// </summary>
        public void RemoveListener(TAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        protected TAction[] Calls => calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var c in Calls) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var c in Calls) c(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1) { foreach (var c in Calls) c(arg0, arg1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var c in Calls) c(arg0, arg1, arg2); }
    }
}
