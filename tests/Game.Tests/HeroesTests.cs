/*
 * Works the heroes tab of a started game: hero pages, level-up and evolution with their costs and
 * limits, the choice of main hero, the item inventory with equip, unequip and sell, and ally
 * upgrades. Rewards are added with Claim, and ReopenHeroesTab then switches tabs so the lists are
 * rebuilt. Restarts with GameHost.Start on the same directory check that each change was saved.
 * Saved reads the stored player row, so the coin asserts prove a write and not only a change on
 * screen.
 */
using System.Linq;
using Play;
using solrezo.model;
using solrezo.DataManager;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>The heroes tab: hero pages, level-up, evolution, the inventory, equipment and allies.</summary>
    public class HeroesTests
    {
        /// <summary>The saved player row (a restart before the first won battle starts the player afresh).</summary>
        private static PlayerDataModel Saved => PlayerManager.GetInstance().GetSavePlayerDataModel();

        /// <summary>Leaves the heroes tab and comes back, so its lists are enabled again.</summary>
        private static void ReopenHeroesTab()
        {
            // Any other tab would do; craft is left at once in favour of heroes.
            Program.Run("call HomeController SelectTabCraft");
            Program.Run("call HomeController SelectTabHeroes");
        }

        [Fact]
        public void OwnedHeroesEachHaveAPage()
        {
            StartPastTutorial();
            // The starting hero is Ranger at level 1 with 32250 CP, damage 40 and a single star.
            Assert.Equal("Ranger", Label("heroPage0/_txtHeroName"));
            Assert.Equal("Level 1", Label("heroPage0/_txtLevel"));
            Assert.Equal("CP 32250", Label("heroPage0/_txtCP"));
            Assert.Equal("40", Label("heroPage0/lblDamage"));
            Assert.Equal("Ranger Strike", Label("heroPage0/listSkill/skill1/lblName"));
            Assert.NotNull(GameHost.Find("heroPage0/stars/star1"));
            Assert.Null(GameHost.Find("heroPage0/stars/star2"));
            // Only one hero is owned at the start, so there is no second page.
            Assert.Null(GameHost.Find("heroPage1"));

            // Granting hero 2 adds the Shaman's page and icon once the tab is reopened.
            Claim(BonusItems.BonusItemType.MainHero, 2, 1);
            ReopenHeroesTab();
            Assert.Equal("Shaman", Label("heroPage1/_txtHeroName"));
            Assert.NotNull(GameHost.Find("heroIcon1"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void LevelUpSpendsCoinsAndIsSaved()
        {
            string dir = StartPastTutorial();
            int money = Player.money;
            // The upgrade popup previews the change from level 1 to level 2.
            Click("heroPage0/upgradePanel/btnLevelUp");
            Assert.Equal("Level 1 > 2", Label("popupUpgradeHero/lblLevel"));
            Click("popupUpgradeHero/btnUpgrade");
            Assert.Equal("Level 2", Label("heroPage0/_txtLevel"));
            Assert.NotEqual("CP 32250", Label("heroPage0/_txtCP"));
            // The first level-up costs 100 coins, and the cost is saved.
            Assert.Equal(money - 100, Saved.money);

            GameHost.Start(dir);
            Assert.Equal("Level 2", Label("heroPage0/_txtLevel"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void LevelUpShortOfCoinsOrAtMaxLevelChangesNothing()
        {
            StartPastTutorial();
            Click("heroPage0/upgradePanel/btnLevelUp");
            // Four level-ups spend all the starting coins and reach level 5.
            for (int i = 0; i < 4; i++)
            {
                Click("popupUpgradeHero/btnUpgrade");
            }
            Assert.Equal(0, Player.money);
            // A fifth level-up is refused with an alert, and the level stays at 5.
            Click("popupUpgradeHero/btnUpgrade");
            Assert.Equal("Not enough coin to upgrade", Label("popupAlert/lblContent"));
            Assert.Equal("Level 5", Label("heroPage0/_txtLevel"));

            Claim(BonusItems.BonusItemType.Coins, 0, 100000);
            // Twenty presses are more than are needed; the level stops at the cap of 20.
            for (int i = 0; i < 20; i++)
            {
                Click("popupUpgradeHero/btnUpgrade");
            }
            Assert.Equal("Level 20", Label("heroPage0/_txtLevel"));
            // At the cap the level-up button is hidden from the page.
            Assert.Null(GameHost.Find("heroPage0/upgradePanel/btnLevelUp"));
            int money = Player.money;
            // Pressing upgrade at the cap neither raises the level nor takes coins.
            Click("popupUpgradeHero/btnUpgrade");
            Assert.Equal("Level 20", Label("heroPage0/_txtLevel"));
            Assert.Equal(money, Player.money);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void EvolveAtMaxLevelPaysAndIsSaved()
        {
            string dir = StartPastTutorial();
            // 30000 coins are enough for the level-ups and the evolution.
            Claim(BonusItems.BonusItemType.Coins, 0, 30000);
            Click("heroPage0/upgradePanel/btnLevelUp");
            // Nineteen presses raise the hero from level 1 to 20, the evolution threshold.
            for (int i = 1; i < 20; i++)
            {
                Click("popupUpgradeHero/btnUpgrade");
            }
            Click("popupUpgradeHero/btnClose");
            int money = Player.money;
            int gems = Player.diamond;
            // The evolution cost is shown with a thousands separator.
            Assert.Equal("5,000", Label("heroPage0/btnEvolution/goldEvolution/lblCost"));
            Click("heroPage0/btnEvolution");
            Click("popupEvolutionHero/btnEvolution");
            // Evolution costs 5000 coins and 50 gems, adds a second star and brings back the
            // level-up button.
            Assert.Equal(money - 5000, Player.money);
            Assert.Equal(gems - 50, Player.diamond);
            Assert.NotNull(GameHost.Find("heroPage0/stars/star2"));
            Assert.NotNull(GameHost.Find("heroPage0/upgradePanel/btnLevelUp"));

            GameHost.Start(dir);
            Assert.NotNull(GameHost.Find("heroPage0/stars/star2"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void UseChoosesTheMainHero()
        {
            StartPastTutorial();
            Claim(BonusItems.BonusItemType.MainHero, 2, 1);
            ReopenHeroesTab();
            // Jumps the page scroller to the second hero's page.
            GameHost.Find("scrollPage").GetComponent<HorizontalScrollSnap>().GoToScreen(1);
            Click("heroPage1/btnUse");
            Assert.Equal("Using", Label("heroPage1/btnUse/btnUsed"));
            Assert.Equal("Use", Label("heroPage0/btnUse/btnUsed"));
            // Choosing the Shaman is saved as main hero 2, and the Ranger's button goes back to
            // "Use".
            Assert.Equal(2, Saved.mainHero);
            Assert.Empty(EngineLoop.Errors);
        }
        /// <summary>
        /// The sprite name of the weapon drawn on a page's hero figure; "defaultWeapon" means
        /// nothing is equipped.
        /// </summary>
        private static string Weapon(string page)
        {
            return GameHost.Find(page + "/heroFigure/_weapon").GetComponent<Image>().sprite.name;
        }

        [Fact]
        public void InventoryListsItemsByTypeWithTheirDetail()
        {
            StartPastTutorial();
            Claim(BonusItems.BonusItemType.ItemWeapon, 1, 1);
            Claim(BonusItems.BonusItemType.Material, 601, 3);
            ReopenHeroesTab();
            // The weapon list is shown by default and the material list is absent until its tab is
            // chosen.
            Assert.Equal("1", Label("listItemWeapon/listItemUI/itemCell(Clone)/lblNumb"));
            Assert.Null(GameHost.Find("listItemMetarial"));
            Click("listItemTab/btnMaterial");
            Assert.Null(GameHost.Find("listItemWeapon"));
            Assert.Equal("3", Label("listItemMetarial/listItemUI/itemCell(Clone)/lblNumb"));
            Click("listItemTab/btnWeapon");
            Click("listItemWeapon/listItemUI/itemCell(Clone)/btnItem");
            // Weapon 1's detail lists Damage 10 and offers an equip button.
            Assert.Equal("Damage", Label("popupItems/itemDetail/itemLine0/lblName"));
            Assert.Equal("10", Label("popupItems/itemDetail/itemLine0/lblValue"));
            Assert.NotNull(GameHost.Find("popupItems/btnEquip"));
            Click("popupItems/btnClose");
            Click("listItemTab/btnMaterial");
            Click("listItemMetarial/listItemUI/itemCell(Clone)/btnItem");
            // A material's detail has no stat lines.
            Assert.Null(GameHost.Find("popupItems/itemDetail/itemLine0"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void EquipAndUnequipChangeTheHeroAndAreSaved()
        {
            string dir = StartPastTutorial();
            Assert.Equal("defaultWeapon", Weapon("heroPage0"));
            Claim(BonusItems.BonusItemType.ItemWeapon, 1, 1);
            ReopenHeroesTab();
            Click("listItemWeapon/listItemUI/itemCell(Clone)/btnItem");
            // Equipping closes the popup and removes the item from the weapon list.
            Click("popupItems/btnEquip");
            Assert.Null(GameHost.Find("popupItems"));
            Assert.Null(GameHost.Find("listItemWeapon/listItemUI/itemCell(Clone)"));
            // The weapon's 10 damage raises the hero from 40 to 50, and CP to 40312.
            Assert.Equal("50", Label("heroPage0/lblDamage"));
            Assert.Equal("CP 40312", Label("heroPage0/_txtCP"));
            Assert.Equal("Lv 1", Label("heroPage0/_itemEquipWeapon/lblLevel"));
            Assert.Equal("item_1", Weapon("heroPage0"));

            GameHost.Start(dir);
            Assert.Equal("50", Label("heroPage0/lblDamage"));
            Assert.Equal("item_1", Weapon("heroPage0"));
            // Unequipping is done from the equipped-item slot on the page.
            Click("heroPage0/_itemEquipWeapon");
            Click("popupItems/btnUnEquip");
            Assert.Equal("40", Label("heroPage0/lblDamage"));
            Assert.Equal("defaultWeapon", Weapon("heroPage0"));
            // The unequipped item is back in the list, and damage is 40 again.
            Assert.NotNull(GameHost.Find("listItemWeapon/listItemUI/itemCell(Clone)"));

            GameHost.Start(dir);
            Assert.Equal("40", Label("heroPage0/lblDamage"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void SwipeThenEquipLandsOnTheSecondHero()
        {
            StartPastTutorial();
            Claim(BonusItems.BonusItemType.MainHero, 2, 1);
            Claim(BonusItems.BonusItemType.ItemWeapon, 1, 1);
            ReopenHeroesTab();
            // A drag from x = 300 to x = -300 swipes to the second page; the command answers "ok".
            Assert.Equal("ok", Program.Run("drag 300 0 -300 0"));
            Click("listItemWeapon/listItemUI/itemCell(Clone)/btnItem");
            Click("popupItems/btnEquip");
            // The item goes to the hero on the page shown, and the first hero keeps the default
            // weapon.
            Assert.Equal("item_1", Weapon("heroPage1"));
            Assert.Equal("defaultWeapon", Weapon("heroPage0"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void SellingAnItemCreditsItsPrice()
        {
            StartPastTutorial();
            Claim(BonusItems.BonusItemType.Material, 602, 2);
            ReopenHeroesTab();
            Click("listItemTab/btnMaterial");
            int money = Player.money;
            Click("listItemMetarial/listItemUI/itemCell(Clone)/btnItem");
            // Each sale sells one copy for 25 coins, and the money is saved.
            Click("popupItems/btnSell");
            Assert.Equal("1", Label("popupItems/lblNumb"));
            Assert.Equal("1", Label("listItemMetarial/listItemUI/itemCell(Clone)/lblNumb"));
            Assert.Equal(money + 25, Saved.money);
            Assert.Equal(1, PlayerManager.GetInstance().GetListItemsDB().Values.Single(i => i.id == 602).numb);

            // Selling the last one hides its cell; the list shows it again once the material is gained again.
            Click("popupItems/btnSell");
            // Selling the last copy hides its cell.
            Assert.Null(GameHost.Find("listItemMetarial/listItemUI/itemCell(Clone)"));
            Claim(BonusItems.BonusItemType.Material, 602, 2);
            // Switching tabs and back rebuilds the list, which shows the two copies gained again.
            Click("listItemTab/btnWeapon");
            Click("listItemTab/btnMaterial");
            Assert.Equal("2", Label("listItemMetarial/listItemUI/itemCell(Clone)/lblNumb"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void SellingOneOfTwoCopiesKeepsTheOtherOnceEquipped()
        {
            string dir = StartPastTutorial();
            Claim(BonusItems.BonusItemType.ItemWeapon, 1, 1);
            Claim(BonusItems.BonusItemType.ItemWeapon, 1, 1);
            ReopenHeroesTab();
            // One copy is sold and the other is equipped.
            Click("listItemWeapon/listItemUI/itemCell(Clone)/btnItem");
            Click("popupItems/btnSell");
            Click("listItemWeapon/listItemUI/itemCell(Clone)/btnItem");
            Click("popupItems/btnEquip");

            // After a restart the equipped copy stays on the hero, and the list shows no copy.
            GameHost.Start(dir);
            Assert.Equal("item_1", Weapon("heroPage0"));
            Assert.Null(GameHost.Find("listItemWeapon/listItemUI/itemCell(Clone)"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void AlliesListDetailAndUpgrade()
        {
            StartPastTutorial();
            Click("btnAllies");
            Assert.NotNull(GameHost.Find("listAlliesUI"));
            // No ally is owned yet, so the list has no cells.
            Assert.Null(GameHost.Find("allyCell(Clone)"));

            Claim(BonusItems.BonusItemType.AllyHero, 1, 1);
            // Switching tabs and back rebuilds the list after the grant.
            Click("btnHeroes");
            Click("btnAllies");
            Assert.Equal("Elf Archer", Label("allyDetail/lblHeroName"));
            Assert.Equal("Elf Archer Skill", Label("allyDetail/allieSkillUI/lblName"));
            Assert.Equal("1", Label("allyDetail/lvlLevel"));
            // An ally upgrade costs 50 coins at level 1 and 100 at level 2.
            Assert.Equal("50", Label("allyDetail/lblCoinUpgrade"));
            int money = Player.money;
            Click("allyDetail/btnUpgrade");
            Assert.Equal("2", Label("allyDetail/lvlLevel"));
            Assert.Equal("100", Label("allyDetail/lblCoinUpgrade"));
            Assert.Equal(money - 50, Saved.money);
            // The new level is stored in the player's ally list.
            Assert.Equal(2, PlayerManager.GetInstance().GetListAllyHeroes()[1].level);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void AllyUpgradeShortOfCoinsOrAtMaxLevelChangesNothing()
        {
            StartPastTutorial();
            Claim(BonusItems.BonusItemType.AllyHero, 1, 1);
            Click("btnAllies");
            // As levels 1 and 2 show, each step costs 50 times the level: 50 + 100 + 150 + 200 +
            // 250 = 750 of the starting 1000 coins, which leaves 250.
            for (int i = 0; i < 5; i++)
            {
                Click("allyDetail/btnUpgrade");
            }
            Assert.Equal(250, Player.money);
            // The step from level 6 would cost 300, more than the 250 left, so it is refused.
            Click("allyDetail/btnUpgrade");
            Assert.Equal("Not enough coin to upgrade", Label("popupAlert/lblContent"));
            Assert.Equal("6", Label("allyDetail/lvlLevel"));
            Assert.Equal(250, Player.money);

            Claim(BonusItems.BonusItemType.Coins, 0, 30000);
            // Twenty-four presses raise the ally from level 6 to the cap of 30.
            for (int i = 6; i < 30; i++)
            {
                Click("allyDetail/btnUpgrade");
            }
            Assert.Equal("30", Label("allyDetail/lvlLevel"));
            int money = Player.money;
            // Pressing upgrade at the cap neither raises the level nor takes coins.
            Click("allyDetail/btnUpgrade");
            Assert.Equal("30", Label("allyDetail/lvlLevel"));
            Assert.Equal(money, Player.money);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
