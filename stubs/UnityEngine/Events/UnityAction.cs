// Stand-in for Unity's UnityEngine.Events.UnityAction delegates (engine not rebuilt).
namespace UnityEngine.Events
{
    /// <summary>Listener with no argument.</summary>
    public delegate void UnityAction();

    /// <summary>Listener with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);
}
