// Stand-in for Unity's UnityEngine.Sprite (engine not rebuilt): a blank, named placeholder.
namespace UnityEngine
{
    /// <summary>Image asset placeholder; nothing is drawn.</summary>
    public class Sprite : Object
    {
    }
}
