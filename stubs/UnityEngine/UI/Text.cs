// Stand-in for Unity's UnityEngine.UI.Text (engine not rebuilt): holds its string.
namespace UnityEngine.UI
{
    /// <summary>UI label; play/'s tree shows its text.</summary>
    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }
}
