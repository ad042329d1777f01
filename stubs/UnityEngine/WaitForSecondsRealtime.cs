// Stand-in for Unity's UnityEngine.WaitForSecondsRealtime (engine not rebuilt): waits unscaled time.
namespace UnityEngine
{
    /// <summary>Resumes a coroutine after the given unscaled seconds, whatever Time.timeScale is.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _seconds;
        private float _until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            _seconds = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0f)
                {
                    _until = Time.realtimeSinceStartup + _seconds;
                }
                if (Time.realtimeSinceStartup + 1e-4f < _until)
                {
                    return true;
                }
                _until = -1f;
                return false;
            }
        }
    }
}
