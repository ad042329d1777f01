// Stand-in for Unity's UnityEngine.WaitForSeconds (engine not rebuilt): waits scaled game time.
namespace UnityEngine
{
    /// <summary>Resumes a coroutine after the given scaled seconds.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
