// Stand-in for PoolManager's PathologicalGames.SpawnPool (not rebuilt): Spawn reuses a despawned copy of the prefab or instantiates one; Despawn deactivates and keeps it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// A pool of prefab copies kept under this object.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        private int made;
        private readonly Dictionary<Transform, GameObject> spawned = new Dictionary<Transform, GameObject>();
        private readonly Dictionary<GameObject, List<Transform>> despawned = new Dictionary<GameObject, List<Transform>>();

        private void Awake()
        {
            if (poolName == "")
            {
                poolName = gameObject.name.Replace("Pool", "").Replace("(Clone)", "");
            }
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab, Vector3.zero, Quaternion.identity, null);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab, pos, rot, null);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            Transform instance = null;
            List<Transform> free;
            if (despawned.TryGetValue(prefab, out free))
            {
                free.RemoveAll(t => !t);
                if (free.Count > 0)
                {
                    instance = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (instance == null)
            {
                instance = Instantiate(prefab, pos, rot).transform;
                instance.name = prefab.name + (++made).ToString("000");
            }
            instance.SetParent(parent != null ? parent : transform);
            instance.position = pos;
            instance.rotation = rot;
            spawned[instance] = prefab;
            // Unlike PoolManager, which also sends OnSpawned to a spawned instance and OnDespawned
            // on Despawn, this stub only activates it here and deactivates it in Despawn.
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            GameObject prefab;
            if (!spawned.TryGetValue(instance, out prefab))
            {
                Debug.LogError(poolName + " has no spawned instance " + instance.name);
                return;
            }
            spawned.Remove(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(transform);
            if (!despawned.ContainsKey(prefab))
            {
                despawned[prefab] = new List<Transform>();
            }
            despawned[prefab].Add(instance);
        }
    }
}
