/*
 * Checks the fight tab from the home screen: the level cells' stars and locks, the detail panel
 * with its modes and rewards, playing with stamina, raids with tickets and a daily limit, and the
 * list of levels where a material drops. Most tests first call RecordWin, which writes a stage
 * record and restarts with a patched player save. The home screen is therefore built from saved
 * state, not from a played battle. Raid tests buy tickets through the shop's gem exchange first,
 * because a new player has none.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using solrezo.DataManager;
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>Fight tab: the level list and detail, modes and play, raids, and where a material drops.</summary>
    public class FightTests
    {
        [Fact]
        public void OpenLevel_ListShowsStarsAndLocks_DetailShowsStarsPlaysTicketsRewardsAndModes()
        {
            // Stage 1 is recorded with two stars, so easy and normal are cleared.
            RecordWin(StartPastTutorial(), 1, 2);
            Program.Run("call HomeController SelectTabFight");

            // Each pair is (stars shown, lock shown): level 1 has two stars, level 2 is open with
            // none, and level 3 is locked.
            Assert.Equal((2, false), CellState(1));
            Assert.Equal((0, false), CellState(2));
            Assert.Equal((0, true), CellState(3));
            Assert.False(Cell(3).GetComponentInChildren<Button>().interactable);

            // Opens the detail panel of level 1; "0/5" counts today's plays against the daily
            // limit.
            Click("btnLevel");
            Assert.Equal("Level 1 - TURN <size=90%><color=#FFA800>0/5</color></size>", Label("RaidLevel/_txtLevel"));
            Assert.Equal(new[] { "starOn", "starOn", "starOff" }, new[] { 1, 2, 3 }.Select(i => GameHost.Find("RaidLevel/star" + i).GetComponent<Image>().sprite.name));
            // Without tickets the single raid button is disabled.
            Assert.Equal("0", Label("RaidLevel/_txtTicket"));
            Assert.False(GameHost.Find("btnRaidX1").GetComponent<Button>().interactable);
            // Reward cells show drop ranges: material 1 to 4, recipe 1 to 2.
            Assert.Equal("1-4", Label("material1/lblNumb"));
            Assert.Equal("1-2", Label("recipe1/lblNumb"));
            Assert.NotNull(GameHost.Find("RaidLevel/itemCoins"));
            Assert.Null(GameHost.Find("material2"));
            // The next mode to win is preselected: hard after normal.
            Assert.Equal(new[] { "modeSelect3" }, ActiveModes());

            // Level 2 has nothing cleared: normal stays shut.
            Press(Cell(2));
            // Mode indices start at 0 for easy, while the selector names start at 1; normal is
            // refused until easy is cleared, and the selection stays on easy.
            Program.Run("call RaidLevelController SelectGameMode 1");
            Assert.Equal("Need pass easy mode", Label("popupAlert/lblContent"));
            Assert.Equal(new[] { "modeSelect1" }, ActiveModes());
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void PlayLevel_SpendsStaminaAndLoadsTheBattleWithTheChosenMode()
        {
            string dir = StartPastTutorial();
            RecordWin(dir, 1, 1);
            Program.Run("call HomeController SelectTabFight");
            Program.Run("click btnLevel");
            // After an easy win, normal is preselected.
            Assert.Equal(new[] { "modeSelect2" }, ActiveModes());

            // Easy is chosen anyway, to check that the played level takes the chosen mode and not
            // the preselected one.
            Program.Run("call RaidLevelController SelectGameMode 0");
            Program.Run("click _btnPlay");
            Assert.Empty(EngineLoop.Errors);

            Assert.Equal("GamePlayScene", SceneManager.GetActiveScene().name);
            LevelSaveModel selected = GameDataManager.GetInstance().curLevelSelect;
            Assert.Equal((1, 1), (selected.zoneID, selected.id));
            Assert.Equal(LevelMode.Easy, MapManager.GetInstance().GetLevel(selected).leveMode);
            GameHost.Start(dir);
            // The map list shows a cost of 5 stamina per play, so 495 is one charge taken from 500
            // and then saved.
            Assert.Equal(495, Player.stamina);
        }

        [Fact]
        public void PlayLevel_ShortOfStamina_AlertsAndStaysHome()
        {
            StartPastTutorial();
            Program.Run("call HomeController SelectTabFight");
            Program.Run("click btnLevel");
            // Four is below the cost of 5, so the play is refused.
            Player.stamina = 4;

            Program.Run("click _btnPlay");

            Assert.Equal("Not enough stamina to play", Label("popupAlert/lblContent"));
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            // A refused play leaves stamina untouched.
            Assert.Equal(4, Player.stamina);
        }

        [Fact]
        public void RaidLevel_ShowsEachRewardAndGrantsAndSavesThemAll()
        {
            string dir = StartPastTutorial();
            // Stage 1 is recorded with three stars, so every mode is cleared and raids are open
            // once tickets are bought.
            RecordWin(dir, 1, 3);
            BuyRaidTickets();
            Program.Run("call HomeController SelectTabFight");
            Program.Run("click btnLevel");
            Assert.True(GameHost.Find("btnRaidX1").GetComponent<Button>().interactable);

            // Raids the level three times in one action.
            Program.Run("call RaidLevelController RaidLevel 3");

            int coins = int.Parse(Label("PopupRaid/lblCoin"));
            int gems = int.Parse(Label("PopupRaid/lblGem"));
            int materials = 0, recipes = 0;
            // The raid popup lists one reward cell per granted item; each label reads "xN".
            foreach (GameObject cell in GameHost.AllObjects(true).Where(g => g.name.StartsWith("reward")))
            {
                int numb = int.Parse(Label(cell.name + "/lblNumb").TrimStart('x'));
                // Cells showing material 601's sprite count as material; every other cell counts
                // as a recipe.
                if (cell.transform.Find("imgItem").GetComponent<Image>().sprite.name == "item_601")
                {
                    materials += numb;
                }
                else
                {
                    recipes += numb;
                }
            }
            // Coins for three raids fall between 150 and 297, and materials between 3 and 9.
            Assert.InRange(coins, 150, 297);
            Assert.InRange(materials, 3, 9);
            // Three raids use 3 of the 10 tickets and 3 of the 5 daily plays.
            Assert.Equal("7", Label("RaidLevel/_txtTicket"));
            Assert.Contains("3/5", Label("RaidLevel/_txtLevel"));
            Assert.Empty(EngineLoop.Errors);

            GameHost.Start(dir);
            PlayerModel player = GameDataManager.GetInstance().playerData;
            // The starting 1000 coins and the 20 gems left after the exchange gain the raid
            // rewards; three raids at 5 stamina each bring 500 down to 485.
            Assert.Equal((1000 + coins, 20 + gems, 7, 485), (player._playerdata.money, player._playerdata.diamond, player._playerdata.raidTicket, player._playerdata.stamina));
            Assert.Equal(materials, player.GetItemModelWithID(601).numb);
            Assert.Equal(recipes, player.GetCraftDBModel(2)?.craftNumb ?? 0);
            // Each raid counts as a daily play of the stage.
            Assert.Equal(3, GameStageManager.GetInstance().GetGameStage(1, 1).dailyPlay);
        }

        [Fact]
        public void RaidLevel_NeedsTicketsAndStopsAtTheDailyLimit()
        {
            RecordWin(StartPastTutorial(), 1, 3);
            Program.Run("call HomeController SelectTabFight");
            Program.Run("click btnLevel");
            // With no tickets the raid is refused and no raid popup opens.
            Click("btnRaidX1");
            Assert.Equal("Not enough raid ticket to play", Label("popupAlert/lblContent"));
            Assert.Null(GameHost.Find("PopupRaid"));

            BuyRaidTickets();
            Program.Run("call HomeController SelectTabFight");
            Program.Run("click btnLevel");
            // A ten-raid request stops at the daily limit of 5, so 10 tickets become 5.
            Click("btnRaidX10");
            Assert.Equal("5", Label("RaidLevel/_txtTicket"));
            Assert.Contains("5/5", Label("RaidLevel/_txtLevel"));

            // A sixth raid is refused at the daily limit and costs no ticket.
            Click("btnRaidX1");
            Assert.Equal("Maximum daily play", Label("popupAlert/lblContent"));
            Assert.Equal("5", Label("RaidLevel/_txtTicket"));
        }

        [Fact]
        public void MaterialDetail_ListsTheLevelsThatDropIt()
        {
            StartPastTutorial();
            // Material 602 is granted so that its detail can be opened from the inventory.
            Claim(BonusItems.BonusItemType.Material, 602, 1);
            Program.Run("call HomeController SelectTabHeroes");
            Program.Run("click listItemTab/btnMaterial");
            Program.Run("click listItemMetarial/listItemUI/itemCell(Clone)/btnItem");
            Click("popupItems/btnMapCollect");

            // Each row joins a map cell's name, stamina cost and drop rate.
            List<string> rows = GameHost.AllObjects(true).Where(g => g.name.StartsWith("mapCell"))
                .Select(g => Label(g.name + "/lblMapName") + " " + Label(g.name + "/lblStamina") + " " + Label(g.name + "/lblRate")).ToList();
            // Material 602 drops in maps 2 to 5 of zone 1, each costing 5 stamina with an 80%
            // rate.
            Assert.Equal(new[] { "Zone: 1 Map: 2 5 80%", "Zone: 1 Map: 3 5 80%", "Zone: 1 Map: 4 5 80%", "Zone: 1 Map: 5 5 80%" }, rows);
            // The first map cell is map 2, so the list starts at the first map that drops the
            // material.
            Assert.Equal("Zone: 1 Map: 2", Label("mapCell1/lblMapName"));
            // Closing the map list returns to the item popup, which stays open.
            Program.Run("click MapCollect/btnClose");
            Assert.Null(GameHost.Find("MapCollect"));
            Assert.NotNull(GameHost.Find("popupItems"));
            Assert.Empty(EngineLoop.Errors);
        }

        /// <summary>
        /// Saves a won stage as the win popup does (modes cleared, stars, progress) for a player past
        /// the tutorial (a save at step 0 starts afresh), then restarts.
        /// </summary>
        private static void RecordWin(string dir, int level, int stars)
        {
            // The star count decides the cleared modes: 1 star clears easy, 2 also clears normal,
            // and 3 also clears hard.
            GameStageDBModel stage = GameStageManager.GetInstance().GetGameStage(1, level);
            stage.easyMode = 1;
            stage.normalMode = stars >= 2 ? 1 : 0;
            stage.hardMode = stars >= 3 ? 1 : 0;
            stage.numbStar = stars;
            // The record is saved before the restart, so the restarted game reads it back.
            GameStageManager.GetInstance().SaveGameStage(stage);
            // The save is patched to stand at this level and at tutorial step 9.
            Restart(dir, p =>
            {
                p.stageID = level;
                p.Tutorial = 9;
            });
        }

        /// <summary>10 tickets for 30 of the new player's 50 gems, in the shop's gem exchange.</summary>
        private static void BuyRaidTickets()
        {
            Program.Run("call HomeController SelectTabShop");
            // Opens the ticket exchange and confirms it.
            Program.Run("call ExchangeGame ExchangeRaidTicket");
            Program.Run("click btnConfirmOk");
        }

        private static GameObject Cell(int level)
        {
            // First fails when no cell has the label, so a missing level fails here.
            return GameHost.AllObjects(true).First(g => g.name == "LevelCell(Clone)" && g.GetComponentInChildren<TMP_Text>().text == "Level " + level);
        }

        private static (int, bool) CellState(int level)
        {
            Transform cell = Cell(level).transform;
            // Counts the star objects that are active and reads whether the lock is shown.
            return (new[] { 1, 2, 3 }.Count(i => cell.Find("star" + i).gameObject.activeSelf), cell.Find("lockObj").gameObject.activeSelf);
        }

        private static void Press(GameObject cell)
        {
            cell.GetComponentInChildren<Button>().onClick.Invoke();
            // One second lets the detail panel open.
            EngineLoop.Advance(1f);
        }

        private static string[] ActiveModes()
        {
            // A selector is found only while it is shown, so the result lists the selected modes
            // in order from 1 to 3.
            return new[] { 1, 2, 3 }.Select(i => "modeSelect" + i).Where(n => GameHost.Find("RaidLevel/" + n) != null).ToArray();
        }
    }
}
