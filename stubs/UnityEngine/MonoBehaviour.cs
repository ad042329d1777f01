// Stand-in for Unity's UnityEngine.MonoBehaviour (engine not rebuilt): coroutines and Invoke, run by EngineLoop.
using System.Collections;

namespace UnityEngine
{
    /// <summary>Base of game scripts; EngineLoop calls their messages by reflection.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnabled;
        internal bool needsFill;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, routine);

        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, null);

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time);

        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
