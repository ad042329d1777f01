// Stand-in for Unity's UnityEngine.WaitForEndOfFrame (engine not rebuilt): resumes at the end of the frame.
namespace UnityEngine
{
    /// <summary>Resumes a coroutine after the frame's updates.</summary>
    public sealed class WaitForEndOfFrame
    {
    }
}
