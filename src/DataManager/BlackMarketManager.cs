/*
 * Runs the black market through a singleton created on first use. The singleton loads the item
 * catalog from the JSON file named BlackMarket and loads the player's saved market state from the
 * database connection that PlayerManager holds. Lookups search the catalog, and
 * SaveBlackMarketDBModel and ResetData write the state row back. GetInstance must run before any
 * other member, because it sets up the data service and loads both models.
 */
using System.Linq;
using FullSerializer;
using solrezo.model;
using UnityEngine;

namespace solrezo.DataManager
{
    public class BlackMarketManager
    {
        private static BlackMarketManager _instance;
        private DataService ds;
        public BlackMarketModel blackMarketModel;
        public BlackMarketDBModel blackmarketDBModel;


        /// <summary>
        /// The instance is built once. The data service is copied from PlayerManager before Init
        /// runs, so Init can query the database.
        /// </summary>
        public static BlackMarketManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new BlackMarketManager();
                _instance.ds = PlayerManager.GetInstance().ds;
                _instance.Init();
            }

            return _instance;
        }

        void Init()
        {
            fsSerializer fs = new fsSerializer();
            blackMarketModel = FileUtils.LoadJsonFile<BlackMarketModel>(fs, "BlackMarket");

            if (ds != null)
            {
                // Only the first row of the table is kept. When no data service is set, the state
                // model stays null.
                blackmarketDBModel = ds._connection.Table<BlackMarketDBModel>().First();
            }
        }

        public void SaveBlackMarketDBModel(BlackMarketDBModel _item)
        {
            // A count of exactly 1 means the row already exists, so it is updated in place. Any
            // other count makes the model be inserted.
            if (ds._connection.Table<BlackMarketDBModel>().Where(x => x.id == _item.id).Count() == 1)
            {
                ds._connection.Update(_item);
            }
            else
            {
                ds._connection.Insert(_item);
            }
        }

        public BlackMarketItemModel GetBlackMarketItemWithID(int _id)
        {
            // Scans the catalog in order and returns the first entry with this itemID, or null
            // when none matches.
            for (int i = 0; i < blackMarketModel.listItems.Count; i++)
            {
                if (blackMarketModel.listItems[i].itemID == _id)
                {
                    return blackMarketModel.listItems[i];
                }
            }

            return null;
        }

        public BlackMarketItemModel GetBlackMarketItemWithItem(Items.ItemModel _item)
        {
            for (int i = 0; i < blackMarketModel.listItems.Count; i++)
            {
                // Matches on the nested item's itemID, not on the entry's own itemID.
                if (blackMarketModel.listItems[i].items.itemID == _item.itemID)
                {
                    return blackMarketModel.listItems[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Zeroes the counters, clears the stored item list and open time, then saves the same row.
        /// A state row must have been loaded by Init.
        /// </summary>
        public void ResetData()
        {
            blackmarketDBModel.numbReset = 0;
            blackmarketDBModel.numbOpen = 0;
            blackmarketDBModel.slotExpand = 0;
            blackmarketDBModel.listItemID = "";
            blackmarketDBModel.openTime = "";

            SaveBlackMarketDBModel(blackmarketDBModel);
        }
    }
}
