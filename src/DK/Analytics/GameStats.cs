using System.Collections.Generic;
using Firebase.Analytics;

namespace Solrezo.DK.Analytics
{
    /// <summary>
    /// Counts the enemies killed in a battle and sends the counts to analytics when the battle ends.
    /// </summary>
    public class GameStats
    {
        private static GameStats instance;

        private readonly Dictionary<int, int> killStats = new Dictionary<int, int>();

        public static GameStats Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameStats();
                }

                return instance;
            }
        }

        public void AddNewKillStat(int enemyID, int count)
        {
            killStats.TryGetValue(enemyID, out int kills);
            killStats[enemyID] = kills + count;
        }

        /// <summary>
        /// Logs "kill_enemy_[id]_[count]" for each enemy killed, then starts counting anew.
        /// </summary>
        public void SaveIngameStats()
        {
            foreach (KeyValuePair<int, int> stat in killStats)
            {
                FirebaseAnalytics.LogEvent("kill_enemy_" + stat.Key + "_" + stat.Value);
            }
            killStats.Clear();
        }
    }
}
