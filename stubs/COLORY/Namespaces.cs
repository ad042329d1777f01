// Stand-in for the COLORY asset's idv.COLORY.GameDataControl namespace: imported by CraftTabController, none of its types used.
namespace idv.COLORY.GameDataControl
{
    /// <summary>
    /// Keeps the namespace in the stubs assembly's metadata (an empty namespace is not emitted).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
