// Stand-in for Unity's UnityEngine.Coroutine (engine not rebuilt): a running routine with its nested-enumerator stack.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A started coroutine; EngineLoop steps it until it ends or its owner goes away.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal double resumeAt;
        internal int readyFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }
    }
}
