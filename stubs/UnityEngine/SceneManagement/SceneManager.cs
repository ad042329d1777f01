// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (engine not rebuilt): scenes are builders play/ registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads a scene by destroying the old scene's objects and running its registered builder at frame end.</summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene _active;
        private static string _pending;
        private static bool _applying;

        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                // Unknown names throw here, unlike Unity, which logs an error and loads nothing.
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            }
            _pending = sceneName;
            if (!EngineLoop.Deferring && !_applying)
            {
                // Outside a deferred frame the scene is rebuilt at once, whereas Unity completes
                // LoadScene in the next frame.
                ApplyPending();
            }
        }

        internal static void ApplyPending()
        {
            _applying = true;
            try
            {
                while (_pending != null)
                {
                    Apply();
                }
            }
            finally
            {
                _applying = false;
            }
        }

        private static void Apply()
        {
            string name = _pending;
            _pending = null;
            EngineLoop.UnloadScene();
            _active = new Scene { name = name };
            EngineLoop.Build(builders[name]);
        }

        internal static void Clear()
        {
            _active = default;
            _pending = null;
            _applying = false;
        }
    }
}
