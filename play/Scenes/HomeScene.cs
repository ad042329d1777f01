using UnityEngine;

namespace Play
{
    /// <summary>HomeScene: its root objects and scripts.</summary>
    public static class HomeScene
    {
        public static void Build()
        {
        }
    }
}
