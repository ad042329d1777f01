// Stand-in for TextMeshPro's TMPro.TextMeshProUGUI (not rebuilt): a UI label that keeps its text.
namespace TMPro
{
    /// <summary>
    /// UI TextMeshPro label.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
