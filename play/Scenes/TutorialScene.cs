using UnityEngine;

namespace Play
{
    /// <summary>TutorialScene: its root objects and scripts.</summary>
    public static class TutorialScene
    {
        public static void Build()
        {
        }
    }
}
