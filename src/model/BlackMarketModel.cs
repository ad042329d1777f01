/*
 * Holds black market settings: reset timing and costs, the default slot count and slot expansion,
 * plus two lists created empty, one of slot purchase prices and one of offered items.
 */
using UnityEngine;
using System.Collections.Generic;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
    public class BlackMarketModel
    {
        public int resetTime { get; set; }
        public int resetCost { get; set; }
        public int nextResetCost { get; set; }
        public int defaultSlot { get; set; }
        public int slotExpand { get; set; }

        public System.Collections.Generic.List<BlackMarketSlotPurchaseModel> listSlotPruchase = new System.Collections.Generic.List<BlackMarketSlotPurchaseModel>();

        public System.Collections.Generic.List<BlackMarketItemModel> listItems = new System.Collections.Generic.List<BlackMarketItemModel>();




        public BlackMarketModel()
        {

        }
    }
}
