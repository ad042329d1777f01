using System.Linq;
using solrezo.BaseController;
using solrezo.DataManager;
using solrezo.model;
using solrezo.ui;
using solrezo.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// ShopTab of HomeScene: loot box cells, the black market offers with their detail panel, the
    /// gem exchange, the lucky spin wheel and the pack countdown buttons. The shop's list script is
    /// not in the code, so the cells get the catalogue's boxes and offers here.
    /// </summary>
    public static class ShopTab
    {
        public static void Build(GameObject parent)
        {
            foreach (int id in LootBoxManager.GetInstance().listLootBoxDBModel.Keys)
            {
                LootBoxItemUI cell = null;
                // Built on its own so its labels exist before the box is set.
                EngineLoop.Build(() => cell = Fields.Child<LootBoxItemUI>(parent.transform, "lootBox" + id));
                cell.SetLootBoxData(LootBoxManager.GetInstance().GetTreaSureModelWithID(id));
                Fields.Button(cell.transform, "btnInfo", cell.LootBoxInfo);
            }

            DetailBlackMarketItem market = Fields.Child<DetailBlackMarketItem>(parent.transform, "blackMarket");
            SplashScene.BuildItemDetail(market);
            // The detail panels stay hidden until an offer shows one.
            foreach (string panel in new[] { "itemDetailObj", "heroDetailObj", "alliesDetailObj", "lootBoxDetail", "recipeDetail" })
            {
                market.transform.Find(panel).gameObject.SetActive(false);
            }
            foreach (string field in new[] { "gemObj", "coinObj", "saleObj" })
            {
                Fields.Set(market, field, new[] { Fields.Child(market.transform, field) });
            }
            foreach (string field in new[] { "lblGems", "lblCoins", "lblSale" })
            {
                Fields.Set(market, field, new[] { Fields.Child<Text>(market.transform, field) });
            }
            Fields.Button(market.transform, "btnBuy", market.BuyItem);
            foreach (BlackMarketItemModel offer in BlackMarketManager.GetInstance().blackMarketModel.listItems)
            {
                Fields.Button(parent.transform, "offer" + offer.itemID, () => market.ShowGameItemDetail(offer));
            }

            ExchangeGame exchange = Fields.Child<ExchangeGame>(parent.transform, "exchange");
            Fields.Add<ExchangeItemUI>(exchange, "staminaUI");
            Fields.Add<ExchangeItemUI>(exchange, "raidTicketUI");
            Fields.Set(exchange, "coinsUI", exchange.coins
                .Select((c, i) => Fields.Child<ExchangeItemUI>(exchange.transform, "coinsUI" + i)).ToArray());

            GameObject wheel = Fields.Child(parent.transform, "luckySpin");
            wheel.AddComponent<AudioSource>();
            LuckySpinWheel spin = wheel.AddComponent<LuckySpinWheel>();
            spin._rigbody = wheel.AddComponent<Rigidbody2D>();
            Fields.Button(wheel.transform, "btnSpin", spin.SpinAction);

            foreach (int packType in new[] { 0, 1 })
            {
                StartPackUI pack = Fields.Child<StartPackUI>(parent.transform, packType == 0 ? "startPack" : "specialPack");
                pack.packType = packType;
                Fields.Button(pack.transform, "btnPack", pack.ShowStartPack);
            }
        }
    }
}
