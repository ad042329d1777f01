// Stand-in for Unity's UnityEngine.Time (engine not rebuilt): clock values set by EngineLoop each frame.
namespace UnityEngine
{
    /// <summary>Game clock. Frames are 0.02 s; scaled values follow timeScale.</summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }
}
