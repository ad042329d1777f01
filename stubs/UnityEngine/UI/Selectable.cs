// Stand-in for Unity's UnityEngine.UI.Selectable (engine not rebuilt): interactable flag.
namespace UnityEngine.UI
{
    /// <summary>Base of pressable UI controls.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>True when a tap would reach it: interactable, enabled and active in the hierarchy.</summary>
        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }
}
