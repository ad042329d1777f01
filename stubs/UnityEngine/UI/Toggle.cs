// Stand-in for Unity's UnityEngine.UI.Toggle (engine not rebuilt): isOn raises onValueChanged on change.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>On/off switch.</summary>
    public class Toggle : Selectable
    {
        /// <summary>The value-changed event type, as Unity names it.</summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on = true;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
