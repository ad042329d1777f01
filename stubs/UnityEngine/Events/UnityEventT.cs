// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0> (engine not rebuilt): runtime listeners only.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Event with one argument; Invoke calls the listeners in the order they were added.</summary>
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
