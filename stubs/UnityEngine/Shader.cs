// Stand-in for Unity's UnityEngine.Shader (engine not rebuilt): a blank placeholder.
namespace UnityEngine
{
    /// <summary>Shader placeholder; nothing is drawn.</summary>
    public class Shader : Object
    {
    }
}
