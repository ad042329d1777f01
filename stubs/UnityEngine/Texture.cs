// Stand-in for Unity's UnityEngine.Texture (engine not rebuilt): size only.
namespace UnityEngine
{
    /// <summary>Base of texture assets; nothing is drawn.</summary>
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
