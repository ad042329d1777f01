// Stand-in for Unity's UnityEngine.NetworkReachability (engine not rebuilt).
namespace UnityEngine
{
    /// <summary>Kinds of network access Application reports.</summary>
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }
}
