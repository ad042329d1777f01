// Stand-in for Unity's UnityEngine.Texture2D (engine not rebuilt): size only.
namespace UnityEngine
{
    /// <summary>2D texture placeholder.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
