/*
 * Stores one chest's SQLite row; TreaSureModel.GetRandomItem raises and resets these tier counters
 * to shift its draw odds.
 */
using UnityEngine;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
    public class LootBoxDBModel
    {
        [PrimaryKey, Unique]
        public int id { get; set; }
        public int numbOpen { get; set; }
        public int numbMediumOpen { get; set; }
        public int numbHardOpen { get; set; }
        public int numbSuperHardOpen { get; set; }

    }
}
