// Stand-in for Unity's UnityEngine.WaitForFixedUpdate (engine not rebuilt): resumes on the next frame.
namespace UnityEngine
{
    /// <summary>Resumes a coroutine after the next fixed step (one frame here).</summary>
    public sealed class WaitForFixedUpdate
    {
    }
}
