// Stand-in for the Devion Games asset's DevionGames namespace: imported, none of its types used.
namespace DevionGames
{
    /// <summary>
    /// Holds the namespace in the stubs assembly (an empty namespace is not emitted).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
