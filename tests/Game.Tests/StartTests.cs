/*
 * Checks the game's start through the TestGame helpers. Each test starts a fresh save past the
 * tutorial, acts through Program.Run commands or direct controller calls, and checks which objects
 * GameHost.Find reports and what their labels read. Returning rewrites the saved player and
 * restarts from the same folder, so a test can check what a later launch shows. Every test ends by
 * asserting that EngineLoop.Errors is empty, so an engine error logged at any point fails it.
 */
using System;
using System.Linq;
using Play;
using solrezo.BaseController;
using solrezo.DataManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>The start: Splash then the tutorial or Home, the home tabs, the start popup, reset, alerts and money popups.</summary>
    public class StartTests
    {
        /// <summary>
        /// Tab objects that AssertOnlyTab filters with Shown; exactly one of them must be active,
        /// and its position here matches the index that ShowTab takes.
        /// </summary>
        private static readonly string[] Tabs = { "heroesTab", "craftTab", "fightTab", "shopTab", "upgradeTab" };

        /// <summary>
        /// A path counts as shown when GameHost.Find returns an object for it.
        /// </summary>
        private static bool Shown(string path) => GameHost.Find(path) != null;

        /// <summary>Saves the player as one who has played before (first level won), then starts again.</summary>
        private static void Returning(string dir, Action<PlayerDataModel> change)
        {
            Restart(dir, p =>
            {
                // This is set before change runs, so a test's change can still override the
                // tutorial step.
                p.Tutorial = 1;
                change(p);
            });
        }

        /// <summary>
        /// Requires four things together: only the given tab is shown, its tab bar button is
        /// disabled, it is the only disabled button in the bar, and only the matching background is
        /// shown while imgBg is hidden.
        /// </summary>
        private static void AssertOnlyTab(string tab, string button, string background)
        {
            Assert.Equal(new[] { tab }, Tabs.Where(Shown));
            Assert.False(GameHost.Find("_tabbar/" + button).GetComponent<Button>().interactable);
            // Counting every disabled button in the bar catches a previously chosen tab's button
            // that was left disabled.
            Assert.Equal(1, GameHost.Find("_tabbar").GetComponentsInChildren<Button>().Count(b => !b.interactable));
            Assert.Equal(new[] { background }, new[] { "_bgShop", "_bgCraft", "_bgFight", "_bgHeroes", "_bgUpgrade" }.Where(Shown));
            Assert.False(Shown("imgBg"));
        }

        [Fact]
        public void StartShowsHomeWithMoneyAndTabBar()
        {
            string dir = StartPastTutorial();
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            // These are the first-launch balances that a player just past the tutorial sees.
            Assert.Equal(("1000", "50", "500"), (Label("lblMoney"), Label("lblDiamond"), Label("lblStamina")));
            AssertOnlyTab("heroesTab", "_btnHeroes", "_bgHeroes");

            // Restarting with a changed balance shows that the label reads the saved value rather
            // than a default.
            Returning(dir, p => p.money = 2500);
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            Assert.Equal(("2500", "50"), (Label("lblMoney"), Label("lblDiamond")));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void SwitchTabShowsOnlyTheChosenTab()
        {
            StartPastTutorial();
            // Three ways of switching are covered: a controller method call, a click on the tab
            // bar button, and ShowTab by index, where 4 picks upgradeTab, the fifth entry of Tabs.
            Program.Run("call HomeController SelectTabCraft");
            AssertOnlyTab("craftTab", "_btnCraft", "_bgCraft");
            // The shared item list is moved under the chosen tab, so its parent is checked as
            // well.
            Assert.Equal("craftTab", GameHost.Find("listItemTab").transform.parent.name);

            Program.Run("click _btnShop");
            // One second of engine time is run after the click before the tab is checked.
            EngineLoop.Advance(1f);
            AssertOnlyTab("shopTab", "_btnShop", "_bgShop");

            HomeController.GetInstance().ShowTab(4);
            EngineLoop.Advance(1f);
            AssertOnlyTab("upgradeTab", "_btnUpgrade", "_bgUpgrade");

            Program.Run("call HomeController SelectTabFight");
            Program.Run("call HomeController SelectTabHeroes");
            AssertOnlyTab("heroesTab", "_btnHeroes", "_bgHeroes");
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void StartPopupOffersStarterPackThenSpecialPackAndDailyGiftOnANewDay()
        {
            string dir = StartPastTutorial();
            Assert.Equal("Starter Pack", Label("popupBonusPack/lblName"));
            Assert.False(Shown("popupDailyGift"));

            AppStore.StoreStandIn.SetTestPurchaseResult(true);
            Program.Run("call PopupBonusPackUI BuyPackBonus");
            Assert.Equal(1000 + 5000, Player.money);
            // Once the starter pack is bought, the next launch offers the Special Pack instead.
            Returning(dir, p => { });
            Assert.Equal("Special Pack", Label("popupBonusPack/lblName"));

            // Saving yesterday's date in yyyy-MM-dd form makes this launch a new day: the daily
            // gift replaces the bonus pack, loginDay reads 1, and claiming moves it to 2.
            Returning(dir, p => p.lastTimePlay = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
            Assert.True(Shown("popupDailyGift"));
            Assert.False(Shown("popupBonusPack"));
            Assert.Equal(1, Player.loginDay);
            Program.Run("call DailyGiftController ClaimAction");
            Assert.Equal(2, Player.loginDay);

            // A second launch on the same day with no edits shows no gift and keeps loginDay at 2,
            // so the claim was saved.
            GameHost.Start(dir);
            Assert.False(Shown("popupDailyGift"));
            Assert.Equal(2, Player.loginDay);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void ResetFromHomeStartsOverAsANewPlayerInTheTutorial()
        {
            // Money and raid tickets get non-default values so the reset's effect can be seen.
            StartPastTutorial(p =>
            {
                p.money = 9999;
                p.raidTicket = 7;
            });
            Program.Run("call HomeController ResetData");
            // RunUntil must report that the tutorial scene became active within its limit of 10.
            Assert.True(GameHost.RunUntil(() => SceneManager.GetActiveScene().name == "TutorialScene", 10f));
            // The row with key 1 is read straight from the database connection, so the stored
            // values are checked rather than the in-memory player: 1000 coins, tutorial 0, 100
            // raid tickets, 5 coin and 1 gem loot boxes.
            PlayerDataModel saved = PlayerManager.GetInstance().ds._connection.Find<PlayerDataModel>(1);
            Assert.Equal((1000, 0, 100, 5, 1), (saved.money, saved.Tutorial, saved.raidTicket, saved.coinLootBox, saved.gemLootBox));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void AlertsAndMoneyPopups()
        {
            StartPastTutorial();
            // The words after the method name arrive as the alert's title and content.
            Program.Run("call MainController ShowAlert Note Hello");
            Assert.Equal(("Note", "Hello"), (Label("popupAlert/lblTitle"), Label("popupAlert/lblContent")));
            // The plain alert hides the shop button; it is clicked only after the no-coins alert,
            // and there it closes the alert and opens popupMoney.
            Assert.False(Shown("btnAlertShop"));

            Program.Run("call MainController ShowAlertNoGem Gems Short");
            Assert.Equal("Gems", Label("popupAlert/lblTitle"));
            Program.Run("call MainController ShowAlertNoCoins Coins Short");
            Assert.Equal("Coins", Label("popupAlert/lblTitle"));
            Program.Run("click btnAlertShop");
            Assert.False(Shown("popupAlert"));
            Assert.True(Shown("popupMoney"));
            Assert.Equal("1000", Label("coins_small/lblMoney"));
            Click("popupMoney/coins_small");
            Assert.Equal("coins_small", AppStore.StoreStandIn.LastProductId);
            Assert.Equal(1000, Player.money);

            // Coins and gems show as +100 and +5, and with zeros in the later arguments
            // lblAddStamina stays hidden.
            Program.Run("call MainController ShowPopupAddMoney 100 5 0 0");
            Assert.Equal(("+100", "+5"), (Label("lblAddCoins"), Label("lblAddGems")));
            Assert.False(Shown("lblAddStamina"));
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
