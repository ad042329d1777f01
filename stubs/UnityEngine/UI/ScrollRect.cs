// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine not rebuilt): holds its content.
namespace UnityEngine.UI
{
    /// <summary>Scroll view placeholder; nothing scrolls.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}
