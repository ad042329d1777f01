// Stand-in for Unity's UnityEngine.RectTransform (engine not rebuilt): every GameObject's transform here.
namespace UnityEngine
{
    /// <summary>UI placement; sizeDelta is kept as set.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
