// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent) with runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> mListeners = new List<Delegate>();

        /// <summary>Removes every listener added from script.</summary>
        public void RemoveAllListeners() => mListeners.Clear();
    }

    /// <summary>An event the widgets raise (Button.onClick); listeners run in the order they were added.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { if (call != null) mListeners.Add(call); }
        public void RemoveListener(UnityAction call) => mListeners.Remove(call);
        public void Invoke()
        {
            foreach (var d in mListeners.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { if (call != null) mListeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) => mListeners.Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (var d in mListeners.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
