// Stand-in for Unity's UnityEngine.Application (engine not rebuilt): save folder from env GAME_DATA_DIR.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>App-wide settings and the save folder.</summary>
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Set by Quit(); play/ ends when it sees it.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>env GAME_DATA_DIR, read at each access, else &lt;AppContext.BaseDirectory&gt;/save; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(AppContext.BaseDirectory, "save");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void Quit()
        {
            QuitRequested = true;
        }
    }
}
