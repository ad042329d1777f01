using System.Linq;
using solrezo.BaseController;
using solrezo.DataManager;
using solrezo.model;
using solrezo.ui;
using solrezo.UI;
using UnityEngine;
using UnityEngine.Events;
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
                EngineLoop.Build(() => cell = Fields.Child(parent.transform, "lootBox" + id).AddComponent<LootBoxItemUI>());
                cell.SetLootBoxData(LootBoxManager.GetInstance().GetTreaSureModelWithID(id));
                Button(cell.gameObject, "btnInfo", cell.LootBoxInfo);
            }

            DetailBlackMarketItem market = Fields.Child(parent.transform, "blackMarket").AddComponent<DetailBlackMarketItem>();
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
                Fields.Set(market, field, new[] { Fields.Child(market.transform, field).AddComponent<Text>() });
            }
            Button(market.gameObject, "btnBuy", market.BuyItem);
            foreach (BlackMarketItemModel offer in BlackMarketManager.GetInstance().blackMarketModel.listItems)
            {
                Button(parent, "offer" + offer.itemID, () => market.ShowGameItemDetail(offer));
            }

            ExchangeGame exchange = Fields.Child(parent.transform, "exchange").AddComponent<ExchangeGame>();
            Fields.Add<ExchangeItemUI>(exchange, "staminaUI");
            Fields.Add<ExchangeItemUI>(exchange, "raidTicketUI");
            Fields.Set(exchange, "coinsUI", exchange.coins
                .Select((c, i) => Fields.Child(exchange.transform, "coinsUI" + i).AddComponent<ExchangeItemUI>()).ToArray());

            GameObject wheel = Fields.Child(parent.transform, "luckySpin");
            wheel.AddComponent<AudioSource>();
            LuckySpinWheel spin = wheel.AddComponent<LuckySpinWheel>();
            spin._rigbody = wheel.AddComponent<Rigidbody2D>();
            Button(wheel, "btnSpin", spin.SpinAction);

            foreach (int packType in new[] { 0, 1 })
            {
                StartPackUI pack = Fields.Child(parent.transform, packType == 0 ? "startPack" : "specialPack").AddComponent<StartPackUI>();
                pack.packType = packType;
                Button(pack.gameObject, "btnPack", pack.ShowStartPack);
            }
        }

        private static void Button(GameObject parent, string name, UnityAction onClick)
        {
            Fields.Child(parent.transform, name).AddComponent<Button>().onClick.AddListener(onClick);
        }
    }
}
