// Stand-in for Unity's UnityEngine.CanvasGroup (engine not rebuilt): holds its values.
namespace UnityEngine
{
    /// <summary>Group alpha and input flags for a UI subtree.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
