// Stand-in for Unity's UnityEngine.Texture2D (engine not rebuilt): a blank placeholder.
namespace UnityEngine
{
    /// <summary>2D texture placeholder.</summary>
    public class Texture2D : Object
    {
    }
}
