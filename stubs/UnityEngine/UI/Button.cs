// Stand-in for Unity's UnityEngine.UI.Button (engine not rebuilt): onClick event; play/'s click invokes it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Push button.</summary>
    public class Button : Selectable
    {
        /// <summary>The click event type, as Unity names it.</summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
