/*
 * Stores one bonus pack row in SQLite, keyed by a unique id, with pack name, open time and open
 * count.
 */
using UnityEngine;
using SQLite4Unity3d;

namespace solrezo.model
{
	[SelectionBase]
    public class BonusPackDBModel
    {
        [PrimaryKey, Unique]
        public int id { get; set; }
        public string packName { get; set; }
        public string timeOpen { get; set; }
        public int numbOpen { get; set; }
        public string packOpen { get; set; }

       
    }
}
