// Stand-in for Unity's UnityEngine.WaitUntil (engine not rebuilt): waits until the predicate is true.
using System;

namespace UnityEngine
{
    /// <summary>Resumes a coroutine once the predicate returns true.</summary>
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }
}
