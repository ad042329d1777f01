using System.Collections.Generic;
using solrezo.Items;
using UnityEngine;

namespace solrezo.model
{
    public class BonusItems
    {
        public enum BonusItemType
        {
            ItemWeapon = 0,
            ItemArmor = 1,
            ItemArtifact = 2,
            Material = 3,
            AllyHero = 4,
            MainHero = 5,
            RaidTicket = 6,
            LootBox = 7,
            IAPPack = 8,
            BlackMarketItem = 9,
            Recipe = 10,
            Coins = 11,
            Gem = 12,
        }

        public int itemID;
        public int numbItems; //số lượng mỗi lần rơi
        public string itemName;
        public BonusItemType bonusItemTypes;
        public float sale;
        public int gemBuy;
        public int coinBuy;
        public float dropRate; //tỉ lệ rơi[dành cho Login rơi sau 5 ngày]
        public bool isSelect;
        public string ImagePath;

        /// <summary>
        /// Copies only the reward and price fields; isSelect and ImagePath keep the values they
        /// already had.
        /// </summary>
        public void CopyDataFromOther(BonusItems _other)
        {
            itemID = _other.itemID;
            numbItems = _other.numbItems;
            itemName = _other.itemName;
            bonusItemTypes = _other.bonusItemTypes;
            sale = _other.sale;
            gemBuy = _other.gemBuy;
            coinBuy = _other.coinBuy;
            dropRate = _other.dropRate;
        }
    }

    [SelectionBaseAttribute]
    public class InAppModel
    {
        public int packID;
        public string packName;
        public string description;
        public bool inAppShop;
        /// <summary>
        /// A special pack is shown both on the IAP tab and in the IAP event panel.
        /// </summary>
        public bool specialPack; // Gói đặc biệt. Nếu bằng true đồng thời hiện trên tabIAp và IAPEventPanel
        public float priceUSD; //giá tiền thật là Gem
        public float salePecent;
        public int gem;
        public int coins;
        public bool firstPurchaseBonus; // mua lần đầu
        public int gemBonusFirstPurchase;
        public int coinBonusFirstPurchase;
        public bool packBonus; // gói mặc định
        public int gemBonusPack;
        public int coinBonusPack; //gold
        public bool itemBonus; //nhận được vật phẩm sau khi mua
        /// <summary>
        /// With dailyBonus set, listMultiDayBonus holds the rewards granted on each day of the
        /// period.
        /// </summary>
        public bool dailyBonus; // trong thời gian được mua được hưởng thưởng từng ngày(Ex: 2 gem, 1 hero,iron ore)
        public List<BonusItems> listBonusItems = new List<BonusItems>();
        public List<BonusItems> listMultiDayBonus = new List<BonusItems>();
        /// <summary>
        /// Empty by default; it is the name used to match the pack in the store.
        /// </summary>
        public string storePackName = "";
    }

    [SelectionBaseAttribute]
    public class ListInAppIAPSave
    {
        public List<InAppModel> listInAppModel = new List<InAppModel>();
    }
}
