namespace solrezo.DataManager
{
    /// <summary>
    /// Flags raised when the player gets new items, allies, recipes or heroes.
    /// </summary>
    public class GameNotifiManager
    {
        private static GameNotifiManager instance;

        public bool changeItem;
        public bool changeAllies;
        public bool changeItemRecipe;
        public bool changeHero;

        public static GameNotifiManager GetInstance()
        {
            if (instance == null)
            {
                instance = new GameNotifiManager();
            }
            return instance;
        }
    }
}
