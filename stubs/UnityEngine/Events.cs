// Stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Runtime listeners only; Unity also calls those set in the inspector.
        /// </summary>
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction _call) => calls.Add(_call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke()
        {
            foreach (var c in calls.ToArray()) c();
        }
    }
}
