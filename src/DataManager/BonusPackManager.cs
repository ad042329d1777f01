/*
 * Holds the two bonus pack records read from the database: the row with id 1 becomes the start
 * pack and any other row becomes the bonus pack. Updates go back through the connection taken from
 * PlayerManager.
 */
using FullSerializer;
using solrezo.model;
using UnityEngine;

namespace solrezo.DataManager
{
    public class BonusPackManager
    {
        private static BonusPackManager instance;
        DataService ds;

        public BonusPackDBModel startPack;
        public BonusPackDBModel bonusPack;


        public static BonusPackManager GetInstance()
        {
            if (instance == null)
            {
                instance = new BonusPackManager();
                instance.ds = PlayerManager.GetInstance().ds;
                instance.GetlistBonuspackDBModel();
            }

            return instance;
        }

        public void GetlistBonuspackDBModel()
        {
            if (startPack == null)
            {
                // Every row is visited, and each row other than id 1 overwrites bonusPack, so the
                // last one read wins. The scan repeats on later calls only while no id 1 row has
                // been found.
                foreach (BonusPackDBModel _pack in ds._connection.Table<BonusPackDBModel>())
                {
                    if (_pack.id == 1)
                    {
                        startPack = _pack;
                    }
                    else
                    {
                        bonusPack = _pack;
                    }
                }
            }
        }

        public void SaveBonusPackDBModel(BonusPackDBModel _bonusPack)
        {
            // Only updates an existing row. Nothing is written when no data service is set.
            if (ds != null)
            {
                ds._connection.Update(_bonusPack);
            }
        }
    }
}
