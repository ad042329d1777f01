// Stand-in for Unity's UnityEngine.UI.Toggle (engine not rebuilt): isOn raises onValueChanged on change.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>On/off switch.</summary>
    public class Toggle : Selectable
    {
        private bool on = true;

        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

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
