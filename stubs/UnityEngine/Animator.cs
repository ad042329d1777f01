// Stand-in for Unity's UnityEngine.Animator (engine not rebuilt): records the state played.
namespace UnityEngine
{
    /// <summary>Animation controller placeholder: keeps the last state name played.</summary>
    public class Animator : Behaviour
    {
        public string CurrentState { get; private set; }

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }
    }
}
