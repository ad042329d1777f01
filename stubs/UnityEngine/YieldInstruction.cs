// Stand-in for Unity's UnityEngine.YieldInstruction (engine not rebuilt): base of the waits a coroutine yields.
namespace UnityEngine
{
    /// <summary>Something a coroutine can yield to wait on.</summary>
    public class YieldInstruction
    {
    }
}
