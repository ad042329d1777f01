// Stand-in for the QTSuite asset's QTSuite.Core namespace: imported, none of its types used.
namespace QTSuite.Core
{
    /// <summary>
    /// Holds the namespace in the stubs assembly (an empty namespace is not emitted).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
