namespace solrezo.ui
{
    /// <summary>
    /// Shared UI state: whether a battle is on screen (set by the battle and home controllers).
    /// </summary>
    public class GameUIManager
    {
        private static GameUIManager instance;

        public bool inGamePlay;

        public static GameUIManager GetInstance()
        {
            if (instance == null)
            {
                instance = new GameUIManager();
            }
            return instance;
        }
    }
}
