// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent) with runtime listeners only.
using System;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Replaced, never changed in place, so a copied event never shares later changes.
        internal Delegate[] mListeners = new Delegate[0];

        internal void Add(Delegate call) { if (call != null) mListeners = mListeners.Append(call).ToArray(); }
        internal void Remove(Delegate call)
        {
            int i = Array.IndexOf(mListeners, call);
            if (i >= 0) mListeners = mListeners.Where((d, j) => j != i).ToArray();
        }

    }

    /// <summary>An event the widgets raise (Button.onClick); listeners run in the order they were added.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke()
        {
            foreach (var d in mListeners) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (var d in mListeners) ((UnityAction<T0>)d)(arg0);
        }
    }
}
