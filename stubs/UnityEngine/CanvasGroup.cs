// Stand-in for Unity's UnityEngine.CanvasGroup (engine not rebuilt): holds its alpha.
namespace UnityEngine
{
    /// <summary>Group alpha for a UI subtree.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
