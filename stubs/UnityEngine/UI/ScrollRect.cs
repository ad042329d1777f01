// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine not rebuilt): holds its content and position.
namespace UnityEngine.UI
{
    /// <summary>Scroll view placeholder; nothing scrolls.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 normalizedPosition;
    }
}
