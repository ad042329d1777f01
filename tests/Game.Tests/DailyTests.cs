/*
 * Tests the daily login gift, star milestone rewards and the quest list by editing the save,
 * restarting from the same directory and driving the screens. StartNextDay rewrites the save's
 * login day and last play date so the next start counts as a new day. WinStars writes a stage's
 * stars and restarts. Held measures whatever a gift kind adds to, so one loop can check every
 * reward type with the same before-and-after comparison.
 */
using System.Linq;
using Play;
using solrezo;
using solrezo.DataManager;
using solrezo.model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>Daily login gift, star milestones and quests.</summary>
    public class DailyTests
    {
        /// <summary>A later start on another day: the save last played on an earlier date.</summary>
        private static void StartNextDay(string dir, int loginDay)
        {
            Restart(dir, p =>
            {
                // loginDay picks which day's gift is offered on the next start.
                p.loginDay = loginDay;
                p.lastTimePlay = "2000-01-01";
            });
        }

        private static void WinStars(string dir, int stageId, int stars)
        {
            // Stars are written to the save and the game restarted, so the star total shown is
            // rebuilt from what was saved.
            GameStageDBModel stage = GameStageManager.GetInstance().GetGameStage(1, stageId);
            stage.numbStar = stars;
            GameStageManager.GetInstance().SaveGameStage(stage);
            GameHost.Start(dir);
        }

        /// <summary>How much the player holds of what the gift gives.</summary>
        private static int Held(BonusItems gift)
        {
            PlayerModel data = GameDataManager.GetInstance().playerData;
            // For coin, gem, material and hero kinds the value rises by exactly the gift's amount.
            // The default branch sums every item, hero, crafted recipe and raid ticket, and covers
            // kinds such as loot boxes whose contents are random.
            switch (gift.bonusItemTypes)
            {
                case BonusItems.BonusItemType.Coins:
                    return Player.money;
                case BonusItems.BonusItemType.Gem:
                    return Player.diamond;
                case BonusItems.BonusItemType.Material:
                    // A material not yet held counts as 0.
                    return data.GetItemModelWithID(gift.itemID)?.numb ?? 0;
                case BonusItems.BonusItemType.AllyHero:
                    return data.listAllyHeroesDB.ContainsKey(gift.itemID) ? 1 : 0;
                case BonusItems.BonusItemType.MainHero:
                    return PlayerManager.GetInstance().GetMainHeroWithID(gift.itemID) != null ? 1 : 0;
                default:
                    return PlayerManager.GetInstance().GetListItemsDB().Values.Sum(i => i.numb) + data.listAllyHeroesDB.Count
                        + PlayerManager.GetInstance().GetListMainHeroes().Count + data.listCraftModel.Sum(c => c.craftNumb) + Player.raidTicket;
            }
        }

        [Fact]
        public void DailyGift_NewDayGrantsTheDaysGiftOnce_ForEveryKind()
        {
            string dir = StartPastTutorial();
            Assert.Null(GameHost.Find("popupDailyGift"));
            ListDailyGiftModel gifts = FileUtils.LoadJsonFile<ListDailyGiftModel>(new FullSerializer.fsSerializer(), "DailyGift");
            // Keeps only the first day, numbered from 1, on which each kind of gift appears; the
            // test expects six kinds.
            var firstOfEachKind = gifts.listDailyBonusModel.Select((g, i) => (gift: g.bonusItem, day: i + 1))
                .GroupBy(g => g.gift.bonusItemTypes).Select(g => g.First()).ToList();
            Assert.Equal(6, firstOfEachKind.Count);
            foreach (var (gift, day) in firstOfEachKind)
            {
                StartNextDay(dir, day);
                Assert.NotNull(GameHost.Find("popupDailyGift"));
                Assert.Equal("Day " + day, Label("day" + day + "/lblDay"));
                Assert.True(GameHost.Find("day" + day + "/canCollectObj").activeSelf);
                // Day 1 must show as collected whenever the offered day is later than 1.
                Assert.Equal(day > 1, GameHost.Find("day1/hasCollectObj", false).activeSelf);
                int before = Held(gift);

                Click("popupDailyGift/btnClaim");
                if (gift.bonusItemTypes == BonusItems.BonusItemType.Material)
                {
                    // The reward popup opens over the daily gift: the player closes it, and the gift's
                    // flight then closes the daily gift and the dark filter.
                    Click("popupReward/btnClose");
                    EngineLoop.Advance(3f);
                    Assert.Null(GameHost.Find("popupReward"));
                    Assert.Null(GameHost.Find("popupDailyGift"));
                    Assert.Null(GameHost.Find("blackFilter"));
                }
                EngineLoop.Advance(3f);
                // After claiming, the button is disabled and the day marked collected; the extra
                // ClaimAction that follows must not grant the gift a second time.
                Assert.False(GameHost.Find("popupDailyGift/btnClaim", false).GetComponent<Button>().interactable);
                Assert.True(GameHost.Find("day" + day + "/hasCollectObj", false).activeSelf);
                Program.Run("call DailyGiftController ClaimAction");

                // Restarting on the same day shows no popup, and ClaimAction still grants nothing.
                // The login day has moved on by one and wraps after 30: day 5 gives 6, day 30
                // gives 1.
                GameHost.Start(dir);
                Assert.Null(GameHost.Find("popupDailyGift"));
                Program.Run("call DailyGiftController ClaimAction");
                Assert.Equal(day % 30 + 1, Player.loginDay);
                if (gift.bonusItemTypes == BonusItems.BonusItemType.LootBox)
                {
                    // A loot box's rewards are random, so only growth is checked.
                    Assert.True(Held(gift) > before);
                }
                else
                {
                    Assert.Equal(before + gift.numbItems, Held(gift));
                }
            }
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void StarMilestone_GrantedOnceReached_AndOnlyOnce()
        {
            string dir = StartPastTutorial();
            WinStars(dir, 1, 3);
            // Three stars against the first milestone of 5 pay nothing.
            Assert.Equal("3/5", Label("BonusStarUI/lblNumbStar", false));
            int money = Player.money;
            Program.Run("call BonusStarUI ClaimBonus");
            Assert.Equal(money, Player.money);

            WinStars(dir, 2, 2);
            Assert.Equal("5/5", Label("BonusStarUI/lblNumbStar", false));
            // The second claim at 5/5 must not pay again. After two seconds the next milestone of
            // 10 shows, and claiming it with only 5 stars pays nothing.
            Program.Run("call BonusStarUI ClaimBonus");
            Program.Run("call BonusStarUI ClaimBonus");
            EngineLoop.Advance(2f);
            Assert.Equal("5/10", Label("BonusStarUI/lblNumbStar", false));
            Program.Run("call BonusStarUI ClaimBonus");

            GameHost.Start(dir);
            // Exactly one milestone was claimed, and it was worth 2000 coins.
            Assert.Equal(1, Player.starBonus);
            Assert.Equal(money + 2000, Player.money);
            Assert.Equal("5/10", Label("BonusStarUI/lblNumbStar", false));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void StarMilestoneGrantsItsItem()
        {
            // starBonus starts at 2, so a later milestone is the one being claimed; 20 stars on
            // stage 1 must reach it, and it grants item 11.
            string dir = StartPastTutorial(p => p.starBonus = 2);
            WinStars(dir, 1, 20);
            Program.Run("call BonusStarUI ClaimBonus");
            EngineLoop.Advance(3f);
            Assert.NotNull(GameHost.Find("popupReward/itemDetailObj"));
            GameHost.Start(dir);
            Assert.NotNull(GameDataManager.GetInstance().playerData.GetItemModelWithID(11));
            Assert.Empty(EngineLoop.Errors);
        }

        private static string CellLabel(int i, string label)
        {
            return GameHost.Find("listQuest").transform.GetChild(i).Find(label).GetComponent<TMPro.TMP_Text>().text;
        }

        /// <summary>Presses the cell's claim button if it can be pressed.</summary>
        private static bool ClaimCell(int i)
        {
            // Reports whether the button was interactable, so false means the quest is unfinished
            // or already claimed.
            Button claim = GameHost.Find("listQuest").transform.GetChild(i).Find("btnClaim").GetComponent<Button>();
            bool can = claim.interactable;
            if (can)
            {
                claim.onClick.Invoke();
            }
            return can;
        }

        [Fact]
        public void Quests_ProgressFromUpgrades_FinishedClaimedOnce_UnfinishedNot()
        {
            string dir = StartPastTutorial();
            Program.Run("click _btnQuest");
            Assert.Equal("Stronger walls", CellLabel(0, "lblName"));
            Assert.Equal("0/1", CellLabel(0, "lblProgress"));
            Assert.Equal("Daily: Daily battle", CellLabel(3, "lblName"));
            int money = Player.money;
            // Cell 0 is at 0/1, so its button is off, and a direct ClaimQuest call must not pay
            // either.
            Assert.False(ClaimCell(0));
            Program.Run("call QuestCellUI ClaimQuest");
            Assert.Equal(money, Player.money);

            Program.Run("call QuestPanel Hide");
            Program.Run("call HomeController SelectTabUpgrade");
            // One upgrade finishes quest cell 0. Ally hero 1 is granted so that its upgrade
            // finishes daily quest cell 4.
            Program.Run("click btnUpgrade");
            Claim(BonusItems.BonusItemType.AllyHero, 1, 1);
            Program.Run("call HomeController SelectTabHeroes");
            Program.Run("click btnAllies");
            Program.Run("click allyDetail/btnUpgrade");
            // Coins and gems are read after the upgrades, so the upgrade costs stay out of the
            // comparison below.
            money = Player.money;
            int gems = Player.diamond;
            Program.Run("click _btnQuest");
            Assert.Equal("1/1", CellLabel(0, "lblProgress"));
            Assert.Equal("1/1", CellLabel(4, "lblProgress"));
            Assert.True(ClaimCell(0));
            Assert.True(ClaimCell(4));
            Assert.False(ClaimCell(0));
            // Both claims together pay 500 coins and 5 gems; the repeated claim on cell 0 is
            // refused.
            Assert.Equal(money + 500, Player.money);
            Assert.Equal(gems + 5, Player.diamond);

            GameHost.Start(dir);
            Assert.Equal("1_1", Player.Quest);
            Assert.Equal("1_2", Player.DailyQuest);
            Program.Run("click _btnQuest");
            // The claims are saved: after the restart cell 0 shows as claimed and cannot pay
            // again.
            Assert.True(GameHost.Find("listQuest").transform.GetChild(0).Find("claimedObj").gameObject.activeSelf);
            Assert.False(ClaimCell(0));
            Assert.Equal(money + 500, Player.money);

            // A new day with the same login day resets the daily quest to 0/1, and upgrading the
            // ally again lets cell 4 be claimed once more.
            StartNextDay(dir, Player.loginDay);
            Program.Run("click _btnQuest");
            Assert.Equal("0/1", CellLabel(4, "lblProgress"));
            Program.Run("call QuestPanel Hide");
            Program.Run("call HomeController SelectTabHeroes");
            Program.Run("click btnAllies");
            Program.Run("click allyDetail/btnUpgrade");
            Program.Run("click _btnQuest");
            Assert.True(ClaimCell(4));
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
