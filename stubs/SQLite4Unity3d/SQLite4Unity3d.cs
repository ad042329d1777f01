// Stand-in for SQLite4Unity3d's namespace: SQLite4Unity3d hands on to sqlite-net-pcl (namespace SQLite, imported by src/Game.csproj).
namespace SQLite4Unity3d
{
    /// <summary>
    /// Holds the namespace in the stubs assembly (an empty namespace is not emitted).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
