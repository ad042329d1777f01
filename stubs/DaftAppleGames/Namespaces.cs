// Stand-in for the Daft Apple Games asset's DaftAppleGames.Darktonic.Core namespace: imported, none of its types used.
namespace DaftAppleGames.Darktonic.Core
{
    /// <summary>
    /// Holds the namespace in the stubs assembly (an empty namespace is not emitted).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
