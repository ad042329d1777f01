// Stand-in for Unity's UnityEngine.AsyncOperation (engine not rebuilt): done when the scene load is applied.
namespace UnityEngine
{
    /// <summary>State of an async scene load; a coroutine can yield it.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
