// Stand-in for PoolManager's PathologicalGames.PoolManager (not rebuilt): the static pool registry.
namespace PathologicalGames
{
    /// <summary>
    /// Gives access to the spawn pools by name.
    /// </summary>
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
