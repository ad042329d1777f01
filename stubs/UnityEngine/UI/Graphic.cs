// Stand-in for Unity's UnityEngine.UI.Graphic (engine not rebuilt): holds colour and material, draws nothing.
namespace UnityEngine.UI
{
    /// <summary>Base of drawable UI components.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
    }
}
