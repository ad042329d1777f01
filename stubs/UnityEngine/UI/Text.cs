// Stand-in for Unity's UnityEngine.UI.Text (engine not rebuilt): holds its string.
namespace UnityEngine.UI
{
    /// <summary>UI label; play/'s tree shows its text.</summary>
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }
}
