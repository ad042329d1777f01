/*
 * Gives the coin and gem price of one black market slot, by slot id.
 */
using UnityEngine;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
    public class BlackMarketSlotPurchaseModel
    {
        public int slotID { get; set; }
        public int coins { get; set; }
        public int gem { get; set; }
    }
}
