using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>
    /// The game's scenes, in build order. Each builder makes the scene's root objects with their
    /// scripts and sets what a saved scene would hold and the stand-in can't guess.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.Register("Splash", SplashScene.Build);
            SceneManager.Register("HomeScene", HomeScene.Build);
            SceneManager.Register("GamePlayScene", GamePlayScene.Build);
            SceneManager.Register("TutorialScene", TutorialScene.Build);
        }
    }
}
