// Stand-in for Unity's UnityEngine.Behaviour (engine not rebuilt): the enabled flag.
namespace UnityEngine
{
    /// <summary>A component that can be switched on and off; MonoBehaviours get OnEnable/OnDisable.</summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        internal void SetEnabledSilently(bool value) => _enabled = value;

        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
    }
}
