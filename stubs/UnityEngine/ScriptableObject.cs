// Stand-in for Unity's UnityEngine.ScriptableObject (engine not rebuilt): a plain data object.
namespace UnityEngine
{
    /// <summary>Data asset base.</summary>
    public class ScriptableObject : Object
    {
    }
}
