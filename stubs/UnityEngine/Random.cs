// Stand-in for Unity's UnityEngine.Random (engine not rebuilt): backed by System.Random.
namespace UnityEngine
{
    /// <summary>Unity's random helpers over one shared System.Random.</summary>
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Float in [0, 1], both ends included as in Unity.</summary>
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        /// <summary>Int in [min, max): max excluded; returns min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        /// <summary>Float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
