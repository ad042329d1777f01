using System.IO;
using solrezo.model;
using UnityEngine;

namespace solrezo.DataManager
{
    /// <summary>
    /// Owns the SQLite save file in the persistent data folder: creates its tables and fills a new
    /// save with the rows a fresh game starts from.
    /// </summary>
    public class DataService
    {
        public const string DatabaseName = "GameSave.db";

        public SQLiteConnection _connection;

        public DataService(string databaseName)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            string dbPath = Path.Combine(Application.persistentDataPath, databaseName);
            _connection = new SQLiteConnection(dbPath);
            CreateTables();
            if (_connection.Table<CastleDBModel>().Count() == 0)
            {
                SeedNewSave();
            }
        }

        private void CreateTables()
        {
            _connection.CreateTable<PlayerDataModel>();
            _connection.CreateTable<MainHeroesDBModel>();
            _connection.CreateTable<AllyHeroesDBModel>();
            _connection.CreateTable<ItemsDBModel>();
            _connection.CreateTable<CraftDBModel>();
            _connection.CreateTable<CastleDBModel>();
            _connection.CreateTable<GameStageDBModel>();
            _connection.CreateTable<PlayerQuestData>();
            _connection.CreateTable<BlackMarketDBModel>();
            _connection.CreateTable<BonusPackDBModel>();
            _connection.CreateTable<LootBoxDBModel>();
        }

        /// <summary>
        /// Rows a new save holds: the starter hero (charID 1), a level 1 castle with empty slots, the
        /// black market state and the start and special packs.
        /// </summary>
        private void SeedNewSave()
        {
            _connection.InsertOrReplace(new MainHeroesDBModel
            {
                charID = 1, level = 1, evolutionLevel = 1, skill1Level = 1, skill2Level = 1, skill3Level = 1
            });
            _connection.InsertOrReplace(new CastleDBModel { id = 1, level = 1, heroes = "" });
            _connection.InsertOrReplace(new BlackMarketDBModel { id = 1, openTime = "", listItemID = "" });
            _connection.InsertOrReplace(new BonusPackDBModel { id = 1, packName = "StartPack", timeOpen = "", packOpen = "" });
            _connection.InsertOrReplace(new BonusPackDBModel { id = 2, packName = "SpecialPack", timeOpen = "", packOpen = "" });
        }

        /// <summary>
        /// Deletes every saved row but the player's, which the reset has just set to its starting
        /// values, and starts the save over as a new player's.
        /// </summary>
        public void ClearSave()
        {
            _connection.DeleteAll<MainHeroesDBModel>();
            _connection.DeleteAll<AllyHeroesDBModel>();
            _connection.DeleteAll<ItemsDBModel>();
            _connection.DeleteAll<CraftDBModel>();
            _connection.DeleteAll<CastleDBModel>();
            _connection.DeleteAll<GameStageDBModel>();
            _connection.DeleteAll<PlayerQuestData>();
            _connection.DeleteAll<BlackMarketDBModel>();
            _connection.DeleteAll<BonusPackDBModel>();
            _connection.DeleteAll<LootBoxDBModel>();
            SeedNewSave();
        }
    }
}
