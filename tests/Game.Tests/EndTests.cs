/*
 * Plays whole battles through the game's own scenes and checks what the end of a battle leaves
 * behind: the rewards that are credited and saved, the star animations, where the win buttons
 * lead, the lose path, and the tutorial steps that follow wins. A test starts a game in a save
 * directory, opens a level with PlayLevel and clears it with KillAll. It then advances the engine
 * loop so the popup and its animations can run. Many tests then call GameHost.Start on the same
 * directory to check what survived in the save. The helpers find every object by its path name, so
 * they depend on the names the scenes give their popups and cells.
 */
using System.Linq;
using Play;
using solrezo.BaseController;
using solrezo.bullet;
using solrezo.Character;
using solrezo.DataManager;
using solrezo.enemy;
using solrezo.Items;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>Battle end: the win and lose popups with their rewards and buttons, and the tutorial.</summary>
    public class EndTests
    {
        [Fact]
        public void WinGrantsShownRewardsOnceDoubledAndOpensNextLevel()
        {
            // The save is patched to tutorial step 1, so this first win should move it on to step
            // 2, which is checked further down.
            string dir = StartPastTutorial(p => p.Tutorial = 1);
            int money = Player.money, gems = Player.diamond;
            PlayLevel(1);
            KillAll();
            // Three seconds of engine time let the win popup open and let its star animators reach
            // their end state.
            EngineLoop.Advance(3f);

            // An easy-mode win of a fresh stage shows one star; the second star's animator has not
            // entered any state.
            Assert.Equal("ShowStarEndGame", Star(1).CurrentState);
            Assert.Null(Star(2).CurrentState);
            // Rewards are credited as the popup opens, before any button is pressed, so the money
            // already includes the coin label's value.
            int coins = int.Parse(Label("popupWin/rewardObj/itemCoins"));
            Assert.Equal(money + coins, Player.money);
            Assert.Equal(gems + int.Parse(Label("popupWin/rewardObj/itemGems")), Player.diamond);
            // The material and recipe counts are read from the reward cells now, so they can be
            // compared with the saved inventory after the restart.
            int material = Shown("material"), recipe = Shown("recipe");
            // The doubling action is called directly; afterwards the button must refuse a second
            // press, so coins can be doubled only once.
            Program.Run("call PopupWinController X2GoldAction");
            Assert.Equal("btnX2Coins can't be pressed", Program.Run("click btnX2Coins"));
            // Doubling adds the coin reward once more, so the total gain is 2 × coins, and the
            // label then shows the doubled amount.
            Assert.Equal(money + 2 * coins, Player.money);
            Assert.Equal((2 * coins).ToString(), Label("popupWin/rewardObj/itemCoins"));
            Assert.Empty(EngineLoop.Errors);

            Click("btnHome");
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            // Restarting from the same directory proves that the doubled coins and the drops were
            // written to the save.
            GameHost.Start(dir);
            Assert.Equal(money + 2 * coins, Player.money);
            // A kind that dropped nothing may have no record, so a missing record counts as 0 and
            // matches a reward total of 0.
            Assert.Equal(material, GameDataManager.GetInstance().playerData.GetItemModelWithID(601)?.numb ?? 0);
            Assert.Equal(recipe, GameDataManager.GetInstance().playerData.GetCraftDBModel(2)?.craftNumb ?? 0);
            GameStageDBModel stage = GameStageManager.GetInstance().GetGameStage(1, 1);
            // The win marks easy mode as cleared, stores one star and counts one daily play for
            // stage 1_1.
            Assert.Equal((1, 1, 1), (stage.easyMode, stage.numbStar, stage.dailyPlay));
            Assert.Equal((1, 2), (Player.stageID, Player.Tutorial));
            // Tutorial step 2 shows the equip-hero popup at home, and the heroes tab then opens
            // its own tutorial popup.
            Assert.NotNull(GameHost.Find("popupTutorialEquipHero"));
            Program.Run("call HomeController SelectTabHeroes");
            Assert.NotNull(GameHost.Find("popupTutorial"));
            Program.Run("call HomeController SelectTabFight");
            // Each level cell becomes "Level N open" or "Level N locked"; a cell counts as open
            // when any of its buttons is interactable.
            string[] levels = Object.FindObjectsOfType<LevelCellUI>().Select(c => c.GetComponentInChildren<TMPro.TMP_Text>().text
                + (c.GetComponentsInChildren<Button>().Any(b => b.interactable) ? " open" : " locked")).ToArray();
            // Clearing level 1 opens level 2 only; levels 3 to 5 stay locked.
            Assert.Equal(new[] { "Level 1 open", "Level 2 open", "Level 3 locked", "Level 4 locked", "Level 5 locked" }, levels);
        }

        [Fact]
        public void WinButtonsPlayNextModeNextStageWithAllyUnlockAndReplay()
        {
            string dir = StartPastTutorial();
            PlayLevel(1);
            KillAll();
            EngineLoop.Advance(3f);
            // PlayNewMode replays the same stage in the next mode, which is normal after an easy
            // win.
            Program.Run("call PopupWinController PlayNewMode");
            Assert.Equal("Stage 1_1 Normal", Label("lblLevelName"));
            KillAll();
            EngineLoop.Advance(3f);
            // A normal-mode win shows two stars, and the third star's animator stays idle.
            Assert.Equal("ShowStarEndGame", Star(2).CurrentState);
            Assert.Null(Star(3).CurrentState);
            Assert.Equal(1, GameStageManager.GetInstance().GetGameStage(1, 1).normalMode);

            // NextStageAction moves on to stage 1_2 and starts it again in easy mode.
            Program.Run("call PopupWinController NextStageAction");
            Assert.Equal("Stage 1_2 Easy", Label("lblLevelName"));
            KillAll();
            EngineLoop.Advance(3f);
            Assert.Empty(EngineLoop.Errors);
            // Winning stage 1_2 unlocks ally 2, which is shown in the support-unlock popup and
            // stored in the ally list.
            Assert.NotNull(GameHost.Find("popupUnlockSupport/heroUnlock"));
            Assert.True(GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(2));

            // Replay reloads the same stage and closes the win popup.
            Click("btnReplay");
            Assert.Equal("Stage 1_2 Easy", Label("lblLevelName"));
            Assert.Null(GameHost.Find("popupWin"));
            KillAll();
            EngineLoop.Advance(3f);
            Assert.Empty(EngineLoop.Errors);
            GameHost.Start(dir);
            Assert.True(GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(2));
            // Progress is at stage 2, and stage 1_1 keeps the two stars from its normal win.
            Assert.Equal((2, 2), (Player.stageID, GameStageManager.GetInstance().GetGameStage(1, 1).numbStar));
            // The replay's win beats no record, yet its daily play is kept.
            Assert.Equal(2, GameStageManager.GetInstance().GetGameStage(1, 2).dailyPlay);
        }

        [Fact]
        public void LoseKeepsOnlyTheRunsCoins()
        {
            string dir = StartPastTutorial();
            int money = Player.money, gems = Player.diamond;
            PlayLevel(1);
            EnemyWaveManager waves = EnemyWaveManager.Instance;
            // Waits up to five seconds for the first wave to spawn, so there is an enemy to
            // strike.
            GameHost.RunUntil(() => Object.FindObjectsOfType<Enemy>().Length > 0, 5f);
            // Killing one enemy earns money for this run only, which is the amount a lost battle
            // is meant to keep.
            Object.FindObjectsOfType<Enemy>()[0].AttachByHero(new HeroDataModel { damage = 1e6f }, true);
            // The run's money rises once the struck enemy's death is counted.
            GameHost.RunUntil(() => waves.curMoney > 0, 3f);
            int run = waves.curMoney;
            Assert.True(run > 0);
            // Damage far beyond the castle's health ends the battle as a loss.
            CastleIngameController.GetInstance().EnemyAttack(1e7f);
            EngineLoop.Advance(1f);

            Assert.NotNull(GameHost.Find("popupLose"));
            Assert.Equal(run.ToString(), Label("popupLose/itemCoins"));
            // The game is paused while the lose popup is open.
            Assert.Equal(0f, Time.timeScale);
            Assert.Empty(EngineLoop.Errors);
            Click("popupLose/btnHome");
            PlayerDataModel saved = PlayerManager.GetInstance().GetSavePlayerDataModel();
            // Only the run's coins are added; gems are unchanged and stage progress stays at 0.
            Assert.Equal((money + run, gems, 0, 9), (saved.money, saved.diamond, saved.stageID, saved.Tutorial));
            // No material is granted on a loss, and the stage is not marked as cleared.
            Assert.Null(GameDataManager.GetInstance().playerData.GetItemModelWithID(601));
            Assert.Equal(0, GameStageManager.GetInstance().GetGameStage(1, 1).easyMode);
        }

        [Fact]
        public void DamageOverTimeThatEmptiesTheCastleLosesTheGame()
        {
            StartPastTutorial();
            PlayLevel(1);
            // A thorn's hit leaves the castle standing; its first damage-over-time tick empties it.
            ThornBullet thorn = new GameObject("thorn").AddComponent<ThornBullet>();
            (thorn.damage, thorn.dpsDamage, thorn.dpsTime) = (1f, 1e7f, 1f);
            CastleIngameController.GetInstance().EnemyAttack(thorn);
            // Just over the one second set as the thorn's dpsTime, so its first tick has landed.
            EngineLoop.Advance(1.1f);
            Assert.Equal(GameStatus.GameOver, GamePlayController.GetInstance().gameStatus);
            Assert.NotNull(GameHost.Find("popupLose"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void NewPlayerWinsTheTutorialBattleThenPlacesAHeroAtHome()
        {
            // A new player starts in the tutorial scene, on stage 0_1 in easy mode.
            string dir = StartNew();
            Assert.Equal("TutorialScene", SceneManager.GetActiveScene().name);
            Assert.Equal("Stage 0_1 Easy", Label("lblLevelName"));
            // For the tutorial battle, allies 9, 6, 7 and 8 are at level 25 and the main hero is
            // at level 35.
            Assert.Equal(new[] { 25, 25, 25, 25, 35 }, new[] { 9, 6, 7, 8 }.Select(id => GameDataManager.GetInstance().GetAlliesHeroWithID(id).level)
                .Append(GameDataManager.GetInstance().GetMainHero().level));
            int gems = Player.diamond;
            KillAll();
            // The tutorial's win popup needs four seconds to reach the third star.
            EngineLoop.Advance(4f);
            Assert.Equal("ShowStarEndGame", Star(3).CurrentState);
            // The tutorial win pays 100 gems, sets tutorial step 1 and leaves main hero 0
            // selected.
            Assert.Equal((gems + 100, 1, 0), (Player.diamond, Player.Tutorial, Player.mainHero));
            Assert.Equal(1, PlayerPrefs.GetInt("ReadyTutorial"));
            // The tutorial popup has no replay or next-stage button, so the home button is the
            // only way on.
            Assert.Null(GameHost.Find("btnReplay"));
            Assert.Null(GameHost.Find("btnNextStage"));
            Assert.Empty(EngineLoop.Errors);
            Click("btnHome");
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            // Back at home, ally 9 is at level 1, so the tutorial's levels are not kept.
            Assert.Equal(1, GameDataManager.GetInstance().GetAlliesHeroWithID(9).level);
            Assert.NotNull(GameHost.Find("popupTutorialEquipHero"));
            // After a restart the step is still 1, and the equip-hero popup shows again.
            GameHost.Start(dir);
            Assert.Equal(1, Player.Tutorial);
            Assert.NotNull(GameHost.Find("popupTutorialEquipHero"));
            // Equips the main hero through the upgrade tab's castle slot and hero cell, which is
            // the action step 1 waits for.
            Program.Run("call HomeController SelectTabUpgrade");
            Program.Run("click CastleSlotUI/mainHero");
            Program.Run("click mainHeroCell(Clone)");
            Click("heroUI/btnEquip");
            Assert.Null(GameHost.Find("popupTutorialEquipHero"));
            Assert.Empty(EngineLoop.Errors);
            GameHost.Start(dir);
            // Once the hero is equipped, the step stays at 1 with a main hero chosen, and the
            // bonus pack popup shows instead of the tutorial popup.
            Assert.Equal((1, 1), (Player.Tutorial, Player.mainHero));
            Assert.Null(GameHost.Find("popupTutorialEquipHero"));
            Assert.NotNull(GameHost.Find("popupBonusPack"));
        }

        [Fact]
        public void LevelWinsLeadToCraftThenEquipItemsStepsThatResumeAfterRestart()
        {
            string dir = StartPastTutorial(p => p.Tutorial = 1);
            // The first two wins move the tutorial to step 3, which has no home popup.
            WinLevelGoHome(1);
            WinLevelGoHome(2);
            Assert.Equal(3, Player.Tutorial);
            Assert.Null(GameHost.Find("popupTutorialEquipHero"));
            WinLevelGoHome(3);
            // After level 3 the step is 4: the craft tab shows its tutorial and the heroes tab
            // does not.
            SeeStep(dir, 4, "SelectTabCraft", "tutorialCraft", "SelectTabHeroes", "popupTutorialEquipItems");
            WinLevelGoHome(4);
            // After level 4 the step is 6, and the roles swap: the heroes tab shows its
            // equip-items popup and the craft tab does not.
            SeeStep(dir, 6, "SelectTabHeroes", "popupTutorialEquipItems", "SelectTabCraft", "tutorialCraft");
            WinLevelGoHome(5);
            // After level 5, step 7 shows the equip-hero popup again after a restart.
            GameHost.Start(dir);
            Assert.Equal(7, Player.Tutorial);
            Assert.NotNull(GameHost.Find("popupTutorialEquipHero"));
            Assert.Empty(EngineLoop.Errors);
        }

        /// <summary>At the step, now and after a restart: the home popup shows, the step's tab shows its popup, the other tab doesn't.</summary>
        private static void SeeStep(string dir, int step, string tab, string popup, string otherTab, string other)
        {
            // The same checks run twice, the second time after a restart, which proves the step is
            // read back from the save.
            foreach (bool restart in new[] { false, true })
            {
                if (restart)
                {
                    GameHost.Start(dir);
                }
                Assert.Equal(step, Player.Tutorial);
                // Half a second lets the home popup for the step appear.
                EngineLoop.Advance(0.5f);
                Assert.NotNull(GameHost.Find("popupTutorialEquipHero"));
                // The other tab is opened first, so the popup's absence there is checked before
                // the right tab opens it; each tab gets 0.6 s to show its popup.
                Program.Run("call HomeController " + otherTab);
                EngineLoop.Advance(0.6f);
                Assert.Null(GameHost.Find(other));
                Program.Run("call HomeController " + tab);
                EngineLoop.Advance(0.6f);
                Assert.NotNull(GameHost.Find(popup));
            }
        }

        /// <summary>
        /// Plays a level, wins it and returns home, which is where the tutorial steps advance.
        /// </summary>
        private static void WinLevelGoHome(int id)
        {
            PlayLevel(id);
            KillAll();
            EngineLoop.Advance(3f);
            Click("btnHome");
        }

        /// <summary>Fight tab, the level's cell, then Play.</summary>
        private static void PlayLevel(int id)
        {
            Program.Run("call HomeController SelectTabFight");
            // Single fails unless exactly one cell is labelled with the level, so a duplicated or
            // missing cell fails here.
            Button cell = Object.FindObjectsOfType<LevelCellUI>().Single(c => c.GetComponentInChildren<TMPro.TMP_Text>().text == "Level " + id)
                .GetComponentInChildren<Button>();
            // A locked level fails at this point instead of silently doing nothing.
            Assert.True(cell.interactable);
            cell.onClick.Invoke();
            // One second lets the level detail panel open before Play is pressed.
            EngineLoop.Advance(1f);
            Click("_btnPlay");
            Assert.Equal("GamePlayScene", SceneManager.GetActiveScene().name);
        }

        /// <summary>Lets the waves come out and strikes each enemy as a hero's bullet does, until the win popup opens.</summary>
        private static void KillAll()
        {
            // A large damage value meant to kill each enemy with one strike.
            HeroDataModel hit = new HeroDataModel { damage = 1e6f };
            // RunUntil returns false when 20 seconds pass without the win popup, and the assertion
            // turns that into a failure.
            Assert.True(GameHost.RunUntil(() =>
            {
                // Each pass strikes every enemy present at that moment, so enemies from later
                // waves are struck on later passes.
                foreach (Enemy e in Object.FindObjectsOfType<Enemy>())
                {
                    e.AttachByHero(hit, true);
                }
                return GameHost.Find("popupWin") != null;
            }, 20f));
        }

        /// <summary>
        /// The animator of the win popup's i-th star; its current state tells whether that star was
        /// shown.
        /// </summary>
        private static Animator Star(int i) => GameHost.Find("popupWin/star" + i).GetComponent<Animator>();

        /// <summary>The counts the shown reward cells of a kind say (labels "xN").</summary>
        private static int Shown(string kind) => Object.FindObjectsOfType<ItemEndGameRewardUI>()
            .Where(c => c.name.StartsWith(kind)).Sum(c => int.Parse(c.lblNumb.text.Substring(1)));
    }
}
