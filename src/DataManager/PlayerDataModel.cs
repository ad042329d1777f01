/*
 * The player row saved through PlayerManager. The four currency methods change the balance and log
 * a Firebase Analytics event named for the direction, the currency and the destination.
 */
using Firebase.Analytics;
using Solrezo.DK.UI;

namespace solrezo.DataManager
{
    /// <summary>
    /// The player's saved row: money, gems, stamina, progress, tutorial step and daily state.
    /// </summary>
    public class PlayerDataModel
    {
        [PrimaryKey]
        public int id { get; set; }
        public int Tutorial { get; set; }
        public int money { get; set; }
        public int diamond { get; set; }
        public int stamina { get; set; }
        public int level { get; set; }
        public int vipLevel { get; set; }
        public int mainHero { get; set; }
        public int loginDay { get; set; }
        public int zoneID { get; set; }
        public int stageID { get; set; }
        public int raidTicket { get; set; }
        public int coinLootBox { get; set; }
        public int gemLootBox { get; set; }
        public int starBonus { get; set; }
        /// <summary>
        /// Comma-separated "questId_objectiveId" claims, such as "3_1,3_2"; DailyQuest holds the
        /// same for daily quests.
        /// </summary>
        public string Quest { get; set; }
        public string DailyQuest { get; set; }
        public string lastTimePlay { get; set; }

        public void IncreaseMoney(int amount, CurrencyDestination destination)
        {
            // Only the field changes; nothing here writes the row, so a save must follow for the
            // change to last.
            money += amount;
            // The destination's string form ends the event name, after the fixed "earn_coins_"
            // prefix.
            FirebaseAnalytics.LogEvent("earn_coins_" + destination);
        }

        public void DecreaseMoney(int amount, CurrencyDestination destination)
        {
            money -= amount;
            FirebaseAnalytics.LogEvent("spend_coins_" + destination);
        }

        public void IncreaseDiamond(int amount, CurrencyDestination destination)
        {
            diamond += amount;
            FirebaseAnalytics.LogEvent("earn_gems_" + destination);
        }

        public void DecreaseDiamond(int amount, CurrencyDestination destination)
        {
            diamond -= amount;
            FirebaseAnalytics.LogEvent("spend_gems_" + destination);
        }
    }
}
