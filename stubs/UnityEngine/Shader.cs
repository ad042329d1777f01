// Stand-in for Unity's UnityEngine.Shader (engine not rebuilt): a named placeholder.
namespace UnityEngine
{
    /// <summary>Shader placeholder; Find gives a new one with that name.</summary>
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
}
