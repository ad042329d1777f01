// Stand-in for TextMeshPro's TMPro.TMP_Text (not rebuilt): holds the label text only, draws nothing.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// TextMeshPro label base (concrete here so a TMP_Text field can be filled); keeps the text.
    /// </summary>
    public class TMP_Text : Graphic
    {
        public virtual string text { get; set; }
    }
}
