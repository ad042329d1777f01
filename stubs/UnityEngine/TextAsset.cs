// Stand-in for Unity's UnityEngine.TextAsset (engine not rebuilt): text loaded by Resources.
namespace UnityEngine
{
    /// <summary>Text file asset.</summary>
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text => content;
    }
}
