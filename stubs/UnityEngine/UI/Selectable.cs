// Stand-in for Unity's UnityEngine.UI.Selectable (engine not rebuilt): interactable flag.
namespace UnityEngine.UI
{
    /// <summary>Base of pressable UI controls.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
