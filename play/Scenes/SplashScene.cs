using UnityEngine;

namespace Play
{
    /// <summary>Splash: MainController, which loads the data and the save, then opens HomeScene.</summary>
    public static class SplashScene
    {
        public static void Build()
        {
            new GameObject("MainController").AddComponent<MainController>();
        }
    }
}
