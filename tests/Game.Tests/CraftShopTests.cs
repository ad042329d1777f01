/*
 * Drives the craft and shop tabs through the commands and clicks a player would use. It checks the
 * labels on screen and, after restarting from the save directory, the saved money, gems, items and
 * counters. Program.Run takes text commands: "call" with a type, a method and any arguments, or
 * "click" with an object path. Each shop test begins with OpenShop, which starts a player past the
 * tutorial and opens the shop tab. The purchase tests rely on the starting 1000 coins and 50 gems
 * that ShortOfMoneyShowsTheAlertAndChangesNothing checks.
 */
using System.Collections.Generic;
using System.Linq;
using AppStore;
using Play;
using solrezo.DataManager;
using solrezo.model;
using TMPro;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>Craft and shop tabs, run from play/'s start as a player would.</summary>
    public class CraftShopTests
    {
        /// <summary>
        /// Read on each use, so after GameHost.Start it reflects the model built from the save just
        /// loaded.
        /// </summary>
        private static PlayerModel Data => GameDataManager.GetInstance().playerData;

        private static List<string> ShownRecipes()
        {
            Transform list = GameHost.Find("craftTab/listRecipeUI").transform;
            // Only active rows count and the names are sorted, so the expected arrays are
            // alphabetical and do not depend on row order or on inactive rows left in the list.
            return Enumerable.Range(0, list.childCount).Select(list.GetChild).Where(c => c.gameObject.activeSelf)
                .Select(c => c.Find("lblName").GetComponent<TMP_Text>().text).OrderBy(n => n).ToList();
        }

        /// <summary>A player past the tutorial (a save at step 0 starts afresh) opens the shop tab.</summary>
        private static string OpenShop()
        {
            string dir = StartPastTutorial();
            Program.Run("call HomeController SelectTabShop");
            return dir;
        }

        [Fact]
        public void CraftTabShowsEachTypesRecipesAndTheTabsSwitchTheList()
        {
            StartPastTutorial();
            Program.Run("call HomeController SelectTabCraft");
            // The craft tab opens on the weapon list; switching to armor, artifact and material
            // and then back to weapon must replace the rows each time.
            Assert.Equal(new[] { "Rune Saber", "Steel Blade" }, ShownRecipes());
            Program.Run("call CraftTabController SelectTabArmor");
            Assert.Equal(new[] { "Chain Mail", "Knight Plate" }, ShownRecipes());
            Program.Run("call CraftTabController SelectTabArtifact");
            Assert.Equal(new[] { "Gold Charm", "Silver Amulet" }, ShownRecipes());
            Program.Run("call CraftTabController SelectTabMaterial");
            Assert.Equal(new[] { "Magic Crystal", "Silver Ore" }, ShownRecipes());
            Program.Run("call CraftTabController SelectTabWeapon");
            Assert.Equal(new[] { "Rune Saber", "Steel Blade" }, ShownRecipes());
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void OwnedRecipeShowsItsCountAndOpensItsDetail()
        {
            string dir = StartPastTutorial();
            // Three of recipe 202 are granted and the game restarted, so the craft list is built
            // from the save; the test expects that recipe to be the row named Chain Mail.
            Claim(BonusItems.BonusItemType.Recipe, 202, 3);
            GameHost.Start(dir);
            Program.Run("call HomeController SelectTabCraft");
            Program.Run("call CraftTabController SelectTabArmor");
            Transform list = GameHost.Find("craftTab/listRecipeUI").transform;
            Transform owned = Enumerable.Range(0, list.childCount).Select(list.GetChild)
                .First(c => c.Find("lblName").GetComponent<TMP_Text>().text == "Chain Mail");
            Assert.Equal("3", owned.Find("lblNumb").GetComponent<TMP_Text>().text);
            // An owned recipe shows its count and hides its lock.
            Assert.False(owned.Find("lockObj").gameObject.activeSelf);
            owned.Find("btnRecipe").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // One second of engine time lets the detail panel open before its labels are read.
            EngineLoop.Advance(1f);
            Assert.Equal("Chain Mail", Label("recipeDetail/lblName"));
            Assert.Equal("Owned: 3", Label("recipeDetail/lblNumb"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void BlackMarketOfferShowsItsPriceAndBuyingSpendsCoinsGrantsAndSaves()
        {
            string dir = OpenShop();
            Program.Run("click offer2");
            // Offer 2 shows its discounted price together with its sale tag; selecting offer 1
            // must replace the price and open its item detail.
            Assert.Equal(("270", "-10%"), (Label("blackMarket/lblCoins"), Label("blackMarket/lblSale")));
            Program.Run("click offer1");
            Assert.Equal("800", Label("blackMarket/lblCoins"));
            Assert.True(GameHost.Find("blackMarket/itemDetailObj").activeSelf);
            Program.Run("click blackMarket/btnBuy");
            Assert.Equal("Buy items with price 800 coins?", Label("lblConfirmContent"));
            // Confirming pays 800 of the starting 1000 coins, so after the restart 200 remain and
            // item 2 is owned.
            Program.Run("click btnConfirmOk");
            Assert.Empty(EngineLoop.Errors);
            GameHost.Start(dir);
            Assert.Equal(200, Player.money);
            Assert.NotNull(Data.GetItemModelWithID(2));
        }

        [Fact]
        public void OpeningALootBoxPaysRollsFromItsOddsGrantsAndSaves()
        {
            string dir = OpenShop();
            Program.Run("click lootBox1/btnInfo");
            Assert.Equal("Wooden Chest", Label("popupLootBoxInfo/lblName"));
            Assert.Equal("500 coins", Label("popupLootBoxInfo/lblPriceX1"));
            TreaSureModel box = LootBoxManager.GetInstance().GetTreaSureModelWithID(1);
            // Every item name that any of the box's four tiers can roll, plus the raid ticket,
            // makes up the set each result must come from.
            HashSet<string> odds = box.listItemsNormal.Concat(box.listItemsMedium).Concat(box.listItemsHard)
                .Concat(box.listItemsSuperHard).Select(t => t.items.itemName).Append("Raid Ticket").ToHashSet();
            // Total holdings before opening; after the restart the total must have grown.
            int owned = Owned();
            // Two boxes at 500 coins each spend the whole 1000, leaving 0, and the open count
            // stored at index 1 of listLootBoxDBModel must reach 2.
            Program.Run("call PopupLootBoxInfo BuyLootBox 2");
            Transform results = GameHost.Find("popupLootBoxInfo/listItemResult").transform;
            List<string> rolled = Enumerable.Range(0, results.childCount).Select(results.GetChild)
                .Where(c => c.gameObject.activeSelf).Select(c => c.Find("lblName").GetComponent<TMP_Text>().text).ToList();
            Assert.Equal(2, rolled.Count);
            Assert.All(rolled, name => Assert.Contains(name, odds));
            Assert.Empty(EngineLoop.Errors);
            GameHost.Start(dir);
            Assert.Equal(0, Player.money);
            Assert.Equal(2, LootBoxManager.GetInstance().listLootBoxDBModel[1].numbOpen);
            Assert.True(Owned() > owned);
        }

        /// <summary>Everything a loot box can grant, counted.</summary>
        private static int Owned()
        {
            // Sums item counts, ally and main hero counts, crafted recipe counts and raid tickets,
            // so any single kind of reward raises the total.
            return Data.listAllItemsDB.Values.Sum(i => i.numb) + Data.listAllyHeroesDB.Count + Data.listMainHeroesDB.Count
                + Data.listCraftModel.Sum(c => c.craftNumb) + Player.raidTicket;
        }

        [Fact]
        public void StartPackCountsDownAndIsGrantedOnlyWhenTheStorePays()
        {
            string dir = OpenShop();
            // After one second the timer must read 71:59 and some seconds, a countdown from 72
            // hours.
            EngineLoop.Advance(1f);
            Assert.StartsWith("End 71:59:", Label("startPack/lblTime"));
            Program.Run("click startPack/btnPack");
            Assert.Equal("Starter Pack", Label("popupBonusPack/lblName"));
            // The store's test purchase result is still false here, so buying changes nothing:
            // coins stay 1000, ally hero 4 is not added and the popup stays open.
            Program.Run("call PopupBonusPackUI BuyPackBonus");
            Assert.Equal(1000, Player.money);
            Assert.False(Data.listAllyHeroesDB.ContainsKey(4));
            Assert.True(GameHost.Find("popupBonusPack") != null);
            // The finally puts the purchase result back to false, so a failing assertion or call
            // here cannot leave later tests with a store that pays.
            try
            {
                StoreStandIn.SetTestPurchaseResult(true);
                Program.Run("call PopupBonusPackUI BuyPackBonus");
            }
            finally
            {
                StoreStandIn.SetTestPurchaseResult(false);
            }
            Assert.Empty(EngineLoop.Errors);
            GameHost.Start(dir);
            // The paid pack adds 5000 coins (1000 to 6000) and 100 gems (50 to 150), grants ally
            // hero 4, and leaves 10 of item 601. It also sets both PlayerPrefs purchase flags and
            // the pack's open time.
            Assert.Equal(6000, Player.money);
            Assert.Equal(150, Player.diamond);
            Assert.True(Data.listAllyHeroesDB.ContainsKey(4));
            Assert.Equal(10, Data.GetItemModelWithID(601).numb);
            Assert.Equal(1, PlayerPrefs.GetInt("BuyStarterPack"));
            Assert.Equal(1, PlayerPrefs.GetInt("PurchasePlayer"));
            Assert.False(string.IsNullOrEmpty(BonusPackManager.GetInstance().startPack.timeOpen));
        }

        [Fact]
        public void ExchangingGemsForStaminaAfterTheConfirmSpendsGemsAndSaves()
        {
            string dir = OpenShop();
            int stamina = Player.stamina;
            Program.Run("call ExchangeGame ExchangeStamina");
            // The trade spends 50 gems, the whole starting amount, for 100 stamina, so after
            // confirming and restarting gems are 0 and stamina is up by 100.
            Assert.Equal("Buy 100 stamina with price 50 gem?", Label("lblConfirmContent"));
            Program.Run("click btnConfirmOk");
            Assert.Equal("+100", Label("lblAddStamina"));
            GameHost.Start(dir);
            Assert.Equal(0, Player.diamond);
            Assert.Equal(stamina + 100, Player.stamina);
        }

        [Fact]
        public void LuckySpinGrantsThePrizeItsOddsPickAndThePopupShowsIt()
        {
            OpenShop();
            PlayerDataModel p = Player;
            int stamina = p.stamina;
            // Seeds the engine's random so the wheel's first draw falls in slot 1's band (25%-40%).
            int seed = Enumerable.Range(0, 1000).First(s =>
            {
                UnityEngine.Random.InitState(s);
                float v = UnityEngine.Random.value;
                return v > 0.25f && v <= 0.4f;
            });
            UnityEngine.Random.InitState(seed);
            Program.Run("click luckySpin/btnSpin");
            // Fifteen seconds gives the wheel time to stop; the prize expected from slot 1 is 10
            // stamina, and the spin count kept in PlayerPrefs must become 2.
            EngineLoop.Advance(15f);
            Assert.Equal(stamina + 10, p.stamina);
            Assert.Equal("+10", Label("lblAddStamina"));
            Assert.Equal(2, PlayerPrefs.GetInt("luckySpinNumb"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void CoinOfferOfAHeroAlreadyOwnedIsRefused()
        {
            OpenShop();
            Claim(BonusItems.BonusItemType.AllyHero, 3, 0);
            BlackMarketItemModel monk = BlackMarketManager.GetInstance().blackMarketModel.listItems.Single(o => o.itemID == 3);
            // Offer 3 normally asks for gems the player cannot afford. Making it a 500-coin offer
            // brings it within the 1000 coins, so the only reason left to refuse is that ally hero
            // 3 is already owned.
            monk.coinsOnly = true;
            monk.coins = 500;
            Program.Run("click offer3");
            Program.Run("click blackMarket/btnBuy");
            Program.Run("click btnConfirmOk");
            Assert.Equal("Already own this hero", Label("popupAlert/lblContent"));
            // Coins stay at 1000, so the refusal happens before any payment.
            Assert.Equal(1000, Player.money);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void ShortOfMoneyShowsTheAlertAndChangesNothing()
        {
            OpenShop();
            PlayerDataModel p = Player;
            Program.Run("click offer3");
            Program.Run("click blackMarket/btnBuy");
            Assert.Equal("Not enough gem to buy", Label("popupAlert/lblContent"));
            Program.Run("click lootBox1/btnInfo");
            // Ten boxes at 500 coins each cost 5000, against the 1000 held.
            Program.Run("call PopupLootBoxInfo BuyLootBox 10");
            Assert.Equal("Not enough coin to buy", Label("popupAlert/lblContent"));
            Program.Run("call ExchangeGame ExchangeCoins 1");
            Assert.Equal("Not enough gem to buy", Label("popupAlert/lblContent"));
            // None of the three refused purchases may change coins, gems or the loot box open
            // count.
            Assert.Equal((1000, 50), (p.money, p.diamond));
            Assert.Equal(0, LootBoxManager.GetInstance().listLootBoxDBModel[1].numbOpen);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
