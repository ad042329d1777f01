// Stand-in for Unity's UnityEngine.CustomYieldInstruction (engine not rebuilt): waits while keepWaiting is true.
using System.Collections;

namespace UnityEngine
{
    /// <summary>A wait checked once a frame through keepWaiting.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }
}
