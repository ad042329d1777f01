// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not rebuilt): a JSON file in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>Key-value saves kept in &lt;persistentDataPath&gt;/playerprefs.json, written on every change.</summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
        }

        private static Store store;
        private static string loadedPath;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Store Data
        {
            get
            {
                string path = FilePath;
                if (store == null || path != loadedPath)
                {
                    loadedPath = path;
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : null;
                    store ??= new Store();
                }
                return store;
            }
        }

        /// <summary>Forgets the loaded values; the next access rereads the file (used by EngineLoop.Reset).</summary>
        public static void ResetCache()
        {
            store = null;
            loadedPath = null;
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            // Writes the file on every SetInt, unlike Unity, which keeps changes in memory until
            // Save or application quit.
            Save();
        }

        public static void DeleteAll()
        {
            Data.ints.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
    }
}
