/*
 * Describes one black market offer: item id, coin and gem prices, a sale fraction with sale
 * prices, a show rate, a coins-only flag and a BonusItems payload.
 */
using UnityEngine;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
    public class BlackMarketItemModel
    {
        public int itemID { get; set; }

        public int coins { get; set; }
        public int gem { get; set; }

        public float sale { get; set; }
        public int coinSale { get; set; }
        public int gemSale { get; set; }

        public float showRate { get; set; }
        public bool  coinsOnly { get; set; }

        public BonusItems items = new BonusItems();

        public GameItemsType gameItemRate;
    }
}
