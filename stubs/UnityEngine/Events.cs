// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent) with runtime listeners only.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>An event the widgets raise (onValueChanged); listeners run in the order they were added.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        // A delegate is replaced, never changed in place, so a copied event never shares later changes.
        UnityAction<T0> mListeners;

        public void AddListener(UnityAction<T0> call) => mListeners += call;
        public void Invoke(T0 arg0) => mListeners?.Invoke(arg0);
    }
}
