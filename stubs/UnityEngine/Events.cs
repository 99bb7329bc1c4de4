// Stand-in for Unity's UnityEngine.Events: UnityEvent and UnityAction (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }
        /// <summary>
        /// Only runtime listeners exist here; Unity's Invoke also runs the persistent ones set in
        /// the Inspector.
        /// </summary>
        public void Invoke() { foreach (var l in _listeners.ToArray()) l(); }
    }
}
