// Stand-in for Unity's UnityEngine.UI.Button (engine not rebuilt): onClick event; play/'s click invokes it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Push button.</summary>
    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }
}
