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
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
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
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, d => d.ints[key] = value);
        public static void SetFloat(string key, float value) => Set(key, d => d.floats[key] = value);
        public static void SetString(string key, string value) => Set(key, d => d.strings[key] = value);

        public static void DeleteKey(string key) => Set(key, d => { });

        public static void DeleteAll()
        {
            Store d = Data;
            d.ints.Clear();
            d.floats.Clear();
            d.strings.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }

        private static void Set(string key, System.Action<Store> write)
        {
            Store d = Data;
            d.ints.Remove(key);
            d.floats.Remove(key);
            d.strings.Remove(key);
            write(d);
            Save();
        }
    }
}
