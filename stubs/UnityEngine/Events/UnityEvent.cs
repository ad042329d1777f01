// Stand-in for Unity's UnityEngine.Events.UnityEvent (engine not rebuilt): runtime listeners only.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Event without arguments; Invoke calls the listeners in the order they were added.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
