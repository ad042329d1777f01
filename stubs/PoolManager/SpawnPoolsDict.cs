// Stand-in for PoolManager's PathologicalGames.SpawnPoolsDict (not rebuilt): pools by name; an unknown or destroyed name gets a new scene pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// The registry of live spawn pools by pool name.
    /// </summary>
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (pools.TryGetValue(poolName, out pool) && pool)
                {
                    return pool;
                }
                GameObject go = new GameObject(poolName + "Pool");
                pool = go.AddComponent<SpawnPool>();
                pool.poolName = poolName;
                pools[poolName] = pool;
                return pool;
            }
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool known;
            if (pools.TryGetValue(pool.poolName, out known) && known == pool)
            {
                pools.Remove(pool.poolName);
            }
        }
    }
}
