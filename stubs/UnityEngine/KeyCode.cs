// Stand-in for Unity's UnityEngine.KeyCode (engine not rebuilt): the keys play/ can press.
namespace UnityEngine
{
    /// <summary>Keyboard keys (subset, Unity's values).</summary>
    public enum KeyCode
    {
        Escape = 27
    }
}
