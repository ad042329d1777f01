// Stand-in for the Facebook SDK's Facebook.Unity namespace: the game imports it but uses none of its types.
namespace Facebook.Unity
{
    /// <summary>
    /// Holds the namespace in the stubs assembly (an empty namespace is not emitted).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
