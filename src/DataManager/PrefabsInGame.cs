using UnityEngine;

namespace solrezo.DataManager
{
    /// <summary>
    /// Battle scene registry of hero prefabs: main heroes and allies, each indexed by charID - 1.
    /// </summary>
    public class PrefabsInGame : MonoBehaviour
    {
        private static PrefabsInGame instance;

        [SerializeField] private GameObject[] mainHeroPrefabs;
        [SerializeField] private GameObject[] supportPrefabs;

        public static PrefabsInGame GetInstance()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        public GameObject GetMainHero(int charID)
        {
            return mainHeroPrefabs[charID - 1];
        }

        public GameObject GetPrefabsSupport(int charID)
        {
            return supportPrefabs[charID - 1];
        }
    }
}
