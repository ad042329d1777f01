/*
 * Stores one special offer row in SQLite, keyed by id, with creation time and item list string.
 */
using UnityEngine;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
    public class SpecialOfferDBModel
    {
        [PrimaryKey, Unique]
        public int id { get; set; }
        public string timeCreate { get; set; }
        public string listItem { get; set; }

    }
}
