/*
 * Checks the upgrade tab. Each test opens it for a player past the tutorial with no coins and no
 * gems, acts through clicks, Program.Run and manager calls, and checks labels, the castle record
 * held by CastleManager, and the player. Reopen starts again from the same save and reselects the
 * tab, so any assert after it checks what was saved. Castle costs traced here are a free first
 * step, then 3000 coins and 20 gems, 8000, and 20000 coins up to level 5. Team CP is parsed from
 * its label text.
 */
using System.Linq;
using Play;
using solrezo.DataManager;
using solrezo.model;
using Solrezo.DK.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>The upgrade tab: the castle's level and upgrades, the lineup slots and dragging a hero onto a slot.</summary>
    public class UpgradeTests
    {
        /// <summary>
        /// The manager's current castle record is read on each use, so after Reopen it reflects the
        /// reloaded save.
        /// </summary>
        private static CastleDBModel Castle => CastleManager.GetInstance().curCastleDBModel;

        /// <summary>A player past the tutorial (a save at step 0 starts afresh) opens the upgrade tab.</summary>
        private static string OpenUpgradeTab()
        {
            // Coins and gems start at zero so every cost or refusal shows up as an exact balance.
            string dir = StartPastTutorial(p =>
            {
                p.money = 0;
                p.diamond = 0;
            });
            Program.Run("call HomeController SelectTabUpgrade");
            return dir;
        }

        private static void Reopen(string dir)
        {
            GameHost.Start(dir);
            Program.Run("call HomeController SelectTabUpgrade");
        }

        /// <summary>
        /// The label reads "Team CP " followed by a number; the prefix is stripped and the rest
        /// parsed, and any other text makes long.Parse throw.
        /// </summary>
        private static long TeamCp() => long.Parse(Label("CastleSlotUI/txtTotalCP").Replace("Team CP ", ""));

        [Fact]
        public void CastleShowsItsStatsAndUpgradesForCoinsAndGems()
        {
            string dir = OpenUpgradeTab();
            Assert.Equal("1", Label("CastleController/lblCastleLevel"));
            // Level 1 shows 1000 HP, a coin cost written with a thousands separator, +500 HP for
            // the next level, and no gem cost object.
            Assert.Equal("1000", Label("CastleController/lblHP"));
            Assert.Equal("1,000", Label("upgradeCoin/lblUpgradeCoin"));
            Assert.Equal("+500", Label("CastleController/lblUpgradeHP"));
            Assert.Null(GameHost.Find("CastleController/upgradeGem"));

            // A new player (stage below 5) gets the first step free; the next one costs 3000 coins and 20 gems.
            Player.IncreaseMoney(5000, CurrencyDestination.Castle);
            Player.IncreaseDiamond(50, CurrencyDestination.Castle);
            // The first click is free: money stays at 5000, and the next step's gem cost of 20
            // appears.
            Click("CastleController/btnUpgrade");
            Assert.Equal(5000, Player.money);
            Assert.Equal("20", Label("upgradeGem/lblUpgradeGem"));
            // The second step costs 3000 coins and 20 gems: 5000 to 2000 and 50 to 30.
            Click("CastleController/btnUpgrade");
            Assert.Equal("3", Label("CastleController/lblCastleLevel"));
            Assert.Equal("2200", Label("CastleController/lblHP"));
            Assert.Equal((2000, 30), (Player.money, Player.diamond));

            Reopen(dir);
            Assert.Equal(3, Castle.level);
            Assert.Equal("3", Label("CastleController/lblCastleLevel"));
            Assert.Equal(2000, Player.money);
            var quest = PlayerManager.GetInstance().ds._connection.Table<PlayerQuestData>()
                .First(q => q.questType == QuestType.Upgrade && q.target == (int)QuestModel.UpgradeQuestTarget.Castle);
            // The castle upgrade quest counts both steps, the free one included.
            Assert.Equal(2, quest.value);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void UpgradeIsRefusedWhenShortOfCoinsAndAtTheLastLevel()
        {
            OpenUpgradeTab();
            // This click is the free first step, so the castle reaches level 2 with nothing spent.
            Click("CastleController/btnUpgrade");
            Player.IncreaseDiamond(20, CurrencyDestination.Castle);
            // 2999 coins is one short of 3000, so the upgrade is refused with an alert and level,
            // coins and gems stay unchanged.
            Player.IncreaseMoney(2999, CurrencyDestination.Castle);
            Click("CastleController/btnUpgrade");
            Assert.Equal("Not enough coin to upgrade", Label("popupAlert/lblContent"));
            Assert.Equal((2, 2999, 20), (Castle.level, Player.money, Player.diamond));
            Assert.Equal("2", Label("CastleController/lblCastleLevel"));

            Player.IncreaseMoney(100000, CurrencyDestination.Castle);
            Player.IncreaseDiamond(1000, CurrencyDestination.Castle);
            // Four clicks are made but only three steps remain; they cost 3000, 8000 and 20000,
            // and the fourth click at level 5 changes nothing.
            for (int i = 0; i < 4; i++)
            {
                Click("CastleController/btnUpgrade");
            }
            Assert.Equal(5, Castle.level);
            // At the last level the cost label reads Max level and upgradeInfoObj is gone.
            Assert.Equal("Max level", Label("upgradeCoin/lblUpgradeCoin"));
            Assert.Null(GameHost.Find("CastleController/upgradeInfoObj"));
            Assert.Equal(102999 - 3000 - 8000 - 20000, Player.money);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void TutorialUpgradeIsFreeFromLevelOneOnly()
        {
            string dir = OpenUpgradeTab();
            Player.IncreaseMoney(5000, CurrencyDestination.Castle);
            // Two calls give only one level and spend no coins, because the tutorial upgrade acts
            // from level 1 only.
            Program.Run("call CastleController UpgradeCastleTutorial");
            Program.Run("call CastleController UpgradeCastleTutorial");
            Assert.Equal("2", Label("CastleController/lblCastleLevel"));
            Assert.Equal(5000, Player.money);
            Reopen(dir);
            Assert.Equal(2, Castle.level);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void MainHeroIsChosenFromTheListAndSaved()
        {
            string dir = OpenUpgradeTab();
            // Team CP is read before the weapon is equipped, as the base for the quarter increase
            // checked after Reopen.
            long bare = TeamCp();
            Claim(BonusItems.BonusItemType.ItemWeapon, 1, 1);
            Program.Run("call HomeController SelectTabHeroes");
            Click("listItemWeapon/listItemUI/itemCell(Clone)/btnItem");
            Click("popupItems/btnEquip");
            Reopen(dir);
            // Team CP follows the hero's damage: the weapon's 10 on the hero's 40 adds a quarter.
            Assert.Equal(bare * 1.25, TeamCp(), 0.001 * bare);
            Assert.Equal("Ranger", Label("CastleSlotUI/mainHero/lblHeroName"));
            // At the start left slot 1 is open, while right slot 1 is disabled and shows lockObj.
            Assert.True(GameHost.Find("CastleSlotUI/leftHero1").GetComponent<Button>().interactable);
            Assert.False(GameHost.Find("CastleSlotUI/rightHero1").GetComponent<Button>().interactable);
            Assert.NotNull(GameHost.Find("rightHero1/lockObj"));
            long cp = TeamCp();

            // Unlocking hero 2 gives the main hero list two cells; picking the second shows
            // Shaman, whose weapon level label is empty, and equipping makes Shaman the main hero
            // and changes Team CP.
            GameItemManager.GetInstance().UnlockMainHero(2);
            Click("CastleSlotUI/mainHero");
            Assert.Equal("Lv 1", Label("upgradeTab/heroUI/_itemEquipWeapon/lblLevel"));
            var cells = GameHost.AllObjects(true).Where(g => g.name == "mainHeroCell(Clone)").ToList();
            Assert.Equal(2, cells.Count);
            cells[1].GetComponent<Button>().onClick.Invoke();
            // One second of engine time is run after the cell's click before the hero panel is
            // read.
            EngineLoop.Advance(1f);
            Assert.Equal("Shaman", Label("upgradeTab/heroUI/_txtHeroName"));
            Assert.Equal("", Label("upgradeTab/heroUI/_itemEquipWeapon/lblLevel"));
            Click("upgradeTab/heroUI/btnEquip");
            Assert.Equal("Shaman", Label("CastleSlotUI/mainHero/lblHeroName"));
            Assert.NotEqual(cp, TeamCp());

            Reopen(dir);
            Assert.Equal(2, Player.mainHero);
            Assert.Equal("Shaman", Label("CastleSlotUI/mainHero/lblHeroName"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void AllyIsEquippedInASlotAndTakenOutAgain()
        {
            string dir = OpenUpgradeTab();
            long cp = TeamCp();
            // With no allies owned, opening the slot lists no ally cells and logs no error.
            Click("CastleSlotUI/leftHero1");
            Assert.Null(GameHost.Find("allyCell(Clone)"));
            Assert.Empty(EngineLoop.Errors);
            // After ally 6 is claimed, opening the slot and pressing Equip puts it in left slot 1
            // and raises Team CP.
            Claim(BonusItems.BonusItemType.AllyHero, 6, 0);
            Click("CastleSlotUI/leftHero1");
            Click("supportTab/alliesUI/btnEquip");
            string name = Label("CastleSlotUI/leftHero1/lblHeroName");
            Assert.NotEqual("", name);
            Assert.True(TeamCp() > cp);

            Reopen(dir);
            Assert.Equal(6, Castle.leftHero1);
            Assert.Equal(name, Label("CastleSlotUI/leftHero1/lblHeroName"));
            // Two clicks on the slot and then Equip take the ally out: Team CP returns to its
            // starting value and the saved slot reads 0.
            Click("CastleSlotUI/leftHero1");
            Click("CastleSlotUI/leftHero1");
            Click("supportTab/alliesUI/btnEquip");
            Assert.Equal(cp, TeamCp());
            Reopen(dir);
            Assert.Equal(0, Castle.leftHero1);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void DraggedAllyIsPutInTheSlotItIsDroppedOn()
        {
            string dir = OpenUpgradeTab();
            Claim(BonusItems.BonusItemType.AllyHero, 6, 0);
            Click("CastleSlotUI/leftHero1");
            // Choosing the ally marks left slot 1 with iconChoose and leaves right slot 1
            // unmarked.
            Click("listAllies/allyCell(Clone)");
            Assert.NotNull(GameHost.Find("leftHero1/iconChoose"));
            Assert.Null(GameHost.Find("rightHero1/iconChoose"));
            // For a press at (0, -300), the dragged hero sits at (0, -3, 0) after 0.1 seconds, and
            // the slot is not yet assigned while it is held.
            Input.SetMouse(new Vector3(0, -300, 0), true);
            EngineLoop.Advance(0.1f);
            Assert.Equal(new Vector3(0, -3, 0), GameHost.Find("CastleController/heroSelect").transform.position);
            Assert.Equal(0, Castle.leftHero1);
            // Once the drag command finishes, the dragged object is removed and the ally lands in
            // left slot 1.
            Assert.Equal("ok", Program.Run("drag 0 -300 -200 10"));
            Assert.Null(GameHost.Find("CastleController/heroSelect"));
            Assert.Equal(6, Castle.leftHero1);
            long cp = TeamCp();

            // The same slot and Team CP after Reopen show that the drop was saved.
            Reopen(dir);
            Assert.Equal(6, Castle.leftHero1);
            Assert.Equal(cp, TeamCp());
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
