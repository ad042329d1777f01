// Stand-in for Unity's UnityEngine.UI.Image (engine not rebuilt): holds sprite and fill amount.
namespace UnityEngine.UI
{
    /// <summary>UI image placeholder.</summary>
    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Fill fraction, clamped to [0, 1] as in Unity.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }
    }
}
