// Stand-in for Unity's UnityEngine.Resources (engine not rebuilt): text files, registered prefabs, blank art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Loads TextAssets from Resources/ beside the program, prefabs play/ registered, and placeholders for art.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            EngineLoop.MakeAsset(prefab);
            prefabs[path] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (path == null)
            {
                return null;
            }
            if (typeof(T) == typeof(GameObject))
            {
                return prefabs.TryGetValue(path, out GameObject go) ? go as T : null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
                    }
                }
                return null;
            }
            string key = typeof(T).FullName + ":" + path;
            if (!cache.TryGetValue(key, out Object art))
            {
                // Any other type yields a blank instance, cached per type and path, for any path
                // at all, unlike Unity, which returns null when no asset is at that path.
                art = (Object)Activator.CreateInstance(typeof(T), true);
                art.name = Path.GetFileName(path);
                cache[key] = art;
            }
            return (T)art;
        }

        internal static void Clear()
        {
            prefabs.Clear();
            cache.Clear();
        }
    }
}
