// Stand-in for Unity's UnityEngine.Debug (engine not rebuilt): silent unless env GAME_LOG=1, then stderr.
using System;

namespace UnityEngine
{
    /// <summary>Console logging; writes to stderr only when GAME_LOG=1 so stdout stays clean.</summary>
    public static class Debug
    {
        private static void Write(string level, object message)
        {
            if (Environment.GetEnvironmentVariable("GAME_LOG") == "1")
            {
                Console.Error.WriteLine(level + message);
            }
        }

        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("warning: ", message);
        public static void LogError(object message) => Write("error: ", message);
        public static void LogException(Exception exception) => Write("exception: ", exception);
    }
}
