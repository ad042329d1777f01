using UnityEngine;

namespace Play
{
    /// <summary>GamePlayScene: its root objects and scripts.</summary>
    public static class GamePlayScene
    {
        public static void Build()
        {
        }
    }
}
