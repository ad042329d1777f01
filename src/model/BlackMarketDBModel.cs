/*
 * Stores one black market row in SQLite, keyed by a unique id, with open time, open, expand and
 * reset counts and an item-id string.
 */
using UnityEngine;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
	public class BlackMarketDBModel 
	{
        [PrimaryKey, Unique]
        public int id { get; set; }
        public string  openTime { get; set; }
        public int numbOpen { get; set; }
        public int slotExpand { get; set; }
        public int numbReset { get; set; }
        public string listItemID { get; set; }
	}
}
