using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using solrezo.model;

namespace solrezo.DataManager
{
    /// <summary>
    /// Keeps the player's save in SQLite (through DataService): the player row, owned heroes,
    /// allies, items, recipes and quest progress.
    /// </summary>
    public class PlayerManager
    {
        private static PlayerManager instance;

        public DataService ds;
        public Dictionary<int, AllyHeroesDBModel> listAlliesHeroes = new Dictionary<int, AllyHeroesDBModel>();
        public List<MainHeroesDBModel> listMainHeroes = new List<MainHeroesDBModel>();
        private PlayerDataModel _playerData;

        public static PlayerManager GetInstance()
        {
            if (instance == null)
            {
                instance = new PlayerManager();
                instance.ds = new DataService(DataService.DatabaseName);
                instance._playerData = instance.GetSavePlayerDataModel();
                instance.GetListMainHeroes();
                instance.GetListAllyHeroes();
            }

            return instance;
        }

        /// <summary>
        /// The saved player row, or a new one (Tutorial 0) when the save has none.
        /// </summary>
        public PlayerDataModel GetSavePlayerDataModel()
        {
            return ds._connection.Find<PlayerDataModel>(1) ?? new PlayerDataModel { id = 1, Quest = "", DailyQuest = "", lastTimePlay = "" };
        }

        public void SetPlayerData(PlayerDataModel playerData)
        {
            _playerData = playerData;
        }

        public void SavePlayerData()
        {
            ds._connection.InsertOrReplace(_playerData);
        }

        /// <summary>
        /// Today's date as saved in lastTimePlay, e.g. "2024-05-31".
        /// </summary>
        public string GetCurrentDate()
        {
            return DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public void ResetQuestAsNew()
        {
            ds._connection.DeleteAll<PlayerQuestData>();
        }

        public void ResetAllyDataAsNew()
        {
            ds._connection.DeleteAll<AllyHeroesDBModel>();
            listAlliesHeroes.Clear();
        }

        public List<CraftDBModel> GetListCraft()
        {
            return ds._connection.Table<CraftDBModel>().ToList();
        }

        /// <summary>
        /// A new dictionary of the saved allies by charID; listAlliesHeroes is refreshed alongside but
        /// stays a separate object.
        /// </summary>
        public Dictionary<int, AllyHeroesDBModel> GetListAllyHeroes()
        {
            List<AllyHeroesDBModel> rows = ds._connection.Table<AllyHeroesDBModel>().ToList();
            listAlliesHeroes = rows.ToDictionary(r => r.charID);
            return rows.ToDictionary(r => r.charID);
        }

        /// <summary>
        /// The saved main heroes by charID; listMainHeroes is refreshed to the same rows.
        /// </summary>
        public Dictionary<int, MainHeroesDBModel> GetListMainHeroes()
        {
            listMainHeroes = ds._connection.Table<MainHeroesDBModel>().ToList();
            return listMainHeroes.ToDictionary(r => r.charID);
        }

        public Dictionary<int, ItemsDBModel> GetListItemsDB()
        {
            return ds._connection.Table<ItemsDBModel>().ToDictionary(r => r.counterID);
        }

        public MainHeroesDBModel GetMainHeroWithID(int charID)
        {
            return listMainHeroes.Find(h => h.charID == charID);
        }

        public void SaveMainHeroes(MainHeroesDBModel hero)
        {
            ds._connection.InsertOrReplace(hero);
        }

        public void SaveAllyHeroes(AllyHeroesDBModel ally)
        {
            ds._connection.InsertOrReplace(ally);
        }

        public void SaveItems(ItemsDBModel item)
        {
            ds._connection.InsertOrReplace(item);
        }

        public void SaveCraft(CraftDBModel craft)
        {
            ds._connection.InsertOrReplace(craft);
        }

        /// <summary>
        /// Records a claimed quest objective as "questId_objectiveId" in the player's claim list.
        /// </summary>
        public void AddQuestClaimList(int parentQuestId, int questTypeId)
        {
            _playerData.Quest = AddClaim(_playerData.Quest, parentQuestId, questTypeId);
            SavePlayerData();
        }

        public void AddDailyQuestClaimList(int parentQuestId, int questTypeId)
        {
            _playerData.DailyQuest = AddClaim(_playerData.DailyQuest, parentQuestId, questTypeId);
            SavePlayerData();
        }

        private static string AddClaim(string claims, int parentQuestId, int questTypeId)
        {
            string claim = parentQuestId + "_" + questTypeId;
            return string.IsNullOrEmpty(claims) ? claim : claims + "," + claim;
        }

        public void SaveCurrentUpgradeQuest(QuestModel.UpgradeQuestTarget target, int amount = 1)
        {
            AddQuestProgress(QuestType.Upgrade, (int)target, amount);
        }

        public void SaveCompleteStage(int levelId)
        {
            AddQuestProgress(QuestType.CompleteStage, levelId, 1);
        }

        private void AddQuestProgress(QuestType questType, int target, int amount)
        {
            foreach (bool daily in new[] { false, true })
            {
                PlayerQuestData row = ds._connection.Table<PlayerQuestData>()
                    .Where(q => q.questType == questType && q.target == target && q.daily == daily).FirstOrDefault();
                if (row == null)
                {
                    ds._connection.Insert(new PlayerQuestData { questType = questType, target = target, value = amount, daily = daily });
                    continue;
                }
                row.value += amount;
                ds._connection.Update(row);
            }
        }

        /// <summary>
        /// A new day: the daily quests' claims and progress start over, saved.
        /// </summary>
        public void ResetDailyQuest()
        {
            _playerData.DailyQuest = "";
            SavePlayerData();
            ds._connection.Table<PlayerQuestData>().Delete(q => q.daily);
        }

        /// <summary>
        /// Wipes the save back to a new player's (the starter hero included). The player row the
        /// reset has saved is kept, and so is the object in use, so a later SavePlayerData still
        /// writes what the game shows.
        /// </summary>
        public void ResetData()
        {
            ds.ClearSave();
            GameStageManager.GetInstance().ResetData();
            GetListMainHeroes();
            GetListAllyHeroes();
        }
    }
}
