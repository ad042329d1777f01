// Stand-in for Unity's UnityEngine.SceneManagement.Scene (engine not rebuilt): name only.
namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene, named as registered by play/.</summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }
}
