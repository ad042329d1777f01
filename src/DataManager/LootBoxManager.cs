/*
 * Built on the first GetInstance call from two sources: the chest catalogue read from the LootBox
 * JSON, and the saved counter rows keyed by chest id. Reaching it opens the save through
 * PlayerManager first.
 */
using System.Collections.Generic;
using System.Linq;
using FullSerializer;
using solrezo.model;

namespace solrezo.DataManager
{
    /// <summary>
    /// The loot chest catalogue (Resources/LootBox.json) and each chest's saved open counters.
    /// </summary>
    public class LootBoxManager
    {
        private static LootBoxManager instance;

        private DataService ds;
        private ListTreaSureModelSave listTreaSure;
        /// <summary>
        /// One row per chest id; once created, the manager holds an entry for every chest in the
        /// catalogue.
        /// </summary>
        public Dictionary<int, LootBoxDBModel> listLootBoxDBModel = new Dictionary<int, LootBoxDBModel>();

        public static LootBoxManager GetInstance()
        {
            if (instance == null)
            {
                instance = new LootBoxManager();
                instance.ds = PlayerManager.GetInstance().ds;
                instance.listTreaSure = FileUtils.LoadJsonFile<ListTreaSureModelSave>(new fsSerializer(), "LootBox");
                instance.listLootBoxDBModel = instance.ds._connection.Table<LootBoxDBModel>().ToDictionary(r => r.id);
                foreach (TreaSureModel chest in instance.listTreaSure.listTreaSureModel)
                {
                    // A chest that is new to the catalogue gets a row with only its id set, saved
                    // at once, so later lookups by its id find it.
                    if (!instance.listLootBoxDBModel.ContainsKey(chest.id))
                    {
                        LootBoxDBModel row = new LootBoxDBModel { id = chest.id };
                        instance.SaveLootBoxDbModel(row);
                        instance.listLootBoxDBModel[chest.id] = row;
                    }
                }
            }

            return instance;
        }

        public TreaSureModel GetTreaSureModelWithID(int id)
        {
            // Returns null when no chest has that id.
            return listTreaSure.listTreaSureModel.Find(t => t.id == id);
        }

        public void SaveLootBoxDbModel(LootBoxDBModel lootBox)
        {
            ds._connection.InsertOrReplace(lootBox);
        }

        /// <summary>
        /// Sets every chest's counters back to 0 and saves them.
        /// </summary>
        public void ResetData()
        {
            // Rows are kept, and only their four counters go to 0.
            foreach (LootBoxDBModel row in listLootBoxDBModel.Values)
            {
                row.numbOpen = row.numbMediumOpen = row.numbHardOpen = row.numbSuperHardOpen = 0;
                SaveLootBoxDbModel(row);
            }
        }
    }
}
