// Stand-in for Unity's UnityEngine.Material (engine not rebuilt): a blank placeholder.
namespace UnityEngine
{
    /// <summary>Material placeholder; nothing is drawn.</summary>
    public class Material : Object
    {
    }
}
