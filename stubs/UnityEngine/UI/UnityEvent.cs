// Stand-in for UnityEngine.Events (Unity is not on this machine): UnityAction delegates and UnityEvents
// that keep the listeners added at run time and call them in order on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { if (call != null) m_Calls.Add(call); }
        /// <summary>Calls the listeners as they are when it starts: one added by a listener waits for the next Invoke.</summary>
        internal void Invoke() { foreach (UnityAction call in m_Calls.ToArray()) call(); }
    }
}
