/*
 * Xunit tests that drive battles in GamePlayScene through the harness. Each test calls
 * StartPastTutorial, then Play, which sets the castle lineup, picks a level save and mode, and
 * loads the scene. The test then advances simulated time with EngineLoop.Advance, RunFrame or
 * GameHost.RunUntil while issuing Program.Run commands such as clicks, drags, keys and direct
 * method calls. Assertions read labels, objects found by path, and private fields through
 * reflection (Hp, Private), and each test ends by checking that EngineLoop.Errors is empty. The
 * helpers Castle, Enemies, Fill and AimAt read or target the live battle scene, so they are used
 * only after Play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using Play;
using solrezo;
using solrezo.BaseController;
using solrezo.bullet;
using solrezo.Character;
using solrezo.DataManager;
using solrezo.enemy;
using solrezo.hero;
using solrezo.model;
using solrezo.UI;
using Solrezo.DK.Hero;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>Battles in GamePlayScene: start, enemies, heroes, skills, allies, boss, castle, pause.</summary>
    public class BattleTests
    {
        /// <summary>
        /// The started player plays level list entry <paramref name="index"/> in a mode, as the Fight
        /// tab's Play does, with the given castle lineup (ally id by slot 1-4).
        /// </summary>
        private static LevelModel Play(int index, LevelMode mode, params int[] lineup)
        {
            GameDataManager data = GameDataManager.GetInstance();
            CastleManager.GetInstance().GetCastleData();
            // Lineup entry i fills castle slot i + 1, so lineup 6, 2 puts ally 6 in slot 1 and
            // ally 2 in slot 2; slots past the lineup are not written and keep what they held.
            for (int i = 0; i < lineup.Length; i++)
            {
                CastleManager.GetInstance().GetListSupportHero()[i + 1] = data.GetAlliesHeroWithID(lineup[i]);
            }
            // index is a position in the level save list, not a level number; the first test
            // expects index 1 to show as Stage 1_2.
            LevelSaveModel save = data._listLevelSave.listLevelSaveModel[index];
            LevelModel level = MapManager.GetInstance().GetLevel(save);
            level.leveMode = mode;
            data.curLevelSelect = save;
            // The mode and selected save are set before this call; the half second of simulated
            // frames that follows lets the battle's objects exist before the caller asserts.
            MainController.GetInstance().goToScecen("GamePlayScene");
            EngineLoop.Advance(0.5f);
            return level;
        }

        private static float Castle()
        {
            return CastleIngameController.GetInstance().GetCurCastleBlood();
        }

        private static Enemy[] Enemies()
        {
            // Enemies still in the scene with status Die are left out; order follows
            // FindObjectsOfType, so Enemies()[0] is just some live enemy.
            return Object.FindObjectsOfType<Enemy>().Where(e => e.enemyStatus != Enemy.EnemyStatus.Die).ToArray();
        }

        private static float Hp(Enemy e)
        {
            // Reads the non-public instance field blood declared on Enemy; if no such field is
            // declared there, GetField returns null and the call throws, so a rename breaks every
            // HP check.
            return (float)typeof(Enemy).GetField("blood", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(e);
        }

        private static void AssertNoHits()
        {
            // HP is snapshotted per enemy object before one second passes; enemies that appear
            // during that second are not in the snapshot and so are not checked.
            var before = Enemies().ToDictionary(e => e, Hp);
            EngineLoop.Advance(1f);
            Assert.All(before, p => Assert.Equal(p.Value, Hp(p.Key)));
        }

        [Fact]
        public void StartsChosenLevelAndModeWithHeroAlliesCastleAndScaledWaves()
        {
            StartPastTutorial();
            LevelModel level = Play(1, LevelMode.Hard, 6, 2);

            Assert.Equal("Stage 1_2 Hard", Label("lblLevelName"));
            Assert.NotNull(GameHost.Find("MainHero/MainHero1(Clone)"));
            Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal("lv 1", Label("btnSkill" + i + "/lblLevel")));
            // Slot 1's ally 6 is expected as WhiteMageHero under leftHero1 and slot 2's ally 2 as
            // IceMageHero under rightHero1; with only two allies, no leftHero2 object exists.
            Assert.NotNull(GameHost.Find("leftHero1/WhiteMageHero(Clone)"));
            Assert.NotNull(GameHost.Find("rightHero1/IceMageHero(Clone)"));
            Assert.Null(GameHost.Find("leftHero2"));
            Assert.Equal(Castle().ToString(), Label("lblBlood"));
            // The castle's starting HP must be strictly above the first castle level's blood
            // value, not equal to it.
            Assert.True(Castle() > CastleManager.GetInstance().curCastleModel.listLevelUp[0].blood);

            // Waits up to 5 s of simulated time for two live enemies, then checks that one of them
            // belongs to the first wave's enemy list.
            GameHost.RunUntil(() => Enemies().Length >= 2, 5f);
            Enemy first = Enemies()[0];
            Assert.Contains(first._curEnemy.charID, level.listWaveLevel[0].listEnemy.Select(e => e.enemyID));
            // Hard mode scales health exactly: a trueBlood of 100 with a hardFactor of 1.5 must
            // give blood 150, and the enemy's private HP must start at that value.
            Assert.Equal(first._curEnemy.trueBlood * level.hardFactor, first._curEnemy.blood);
            Assert.Equal(first._curEnemy.blood, Hp(first));

            // Holding the play area stops the main hero's shots, as the test below checks, so the
            // test's own kills drive the waves.
            Program.Run("call InGameAreaClick OnHoldDownTouch");
            // The first wave's last enemies die while the last wave is still on its way in.
            Assert.True(GameHost.RunUntil(() => Label("lblWaveNumb") == "Wave 2/2", 10f));
            Assert.NotEmpty(Enemies());
            Array.ForEach(Enemies(), e => e.AttachByHero(new HeroDataModel { damage = 1e6f }, true));
            // Three seconds after the first kills, the game must still be playing with enemies on
            // screen, so clearing the first wave alone does not win.
            EngineLoop.Advance(3f);
            Assert.Equal(GameStatus.Play, GamePlayController.GetInstance().gameStatus);
            Assert.NotEmpty(Enemies());
            Array.ForEach(Enemies(), e => e.AttachByHero(new HeroDataModel { damage = 1e6f }, true));
            // Killing the remaining enemies must bring the Win status within 5 s.
            Assert.True(GameHost.RunUntil(() => GamePlayController.GetInstance().gameStatus == GameStatus.Win, 5f));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void EnemiesWalkToTheCastleHitItThroughArmorThenDieAndDropCoins()
        {
            StartPastTutorial();
            // Only slot 1 is filled, with ally 6, which the first test expects to appear as the
            // White Mage.
            Play(0, LevelMode.Easy, 6);
            Program.Run("call InGameAreaClick OnHoldDownTouch");
            float full = Castle();
            Assert.True(GameHost.RunUntil(() => Castle() < full, 10f));
            // First throws if no enemy is in Attack status at the moment the castle has lost HP.
            Enemy hitter = Enemies().First(e => e.enemyStatus == Enemy.EnemyStatus.Attack);
            float armor = GameDataManager.GetInstance().playerData._mainHeroData.GetHeroArmor() + CastleManager.GetInstance().curCastleModel.listLevelUp[0].armor;
            // Armor divides a hit by 1 + 0.005 × armor, where armor is the hero's plus the first
            // castle level's: damage 20 with armor 20 gives 20 / 1.1 ≈ 18.18, matched to 2
            // decimals.
            Assert.Equal(hitter._curEnemy.damage / (1f + 0.005f * armor), full - Castle(), 2);
            Assert.Equal(Mathf.Round(Castle()).ToString(), Label("lblBlood"));
            // One hit, smaller than the ally's share of the castle's health, already has the White Mage heal.
            EngineLoop.Advance(0.02f);
            // The expected heal is half the ally's damage stat; for example, damage 30 would give
            // an extra regen of 15.
            float healing = GameHost.Find("leftHero1").GetComponent<AlliesHeroIngame>().GetHeroDataModel().damage / 2f;
            Assert.Equal(healing, (float)Private(typeof(CastleIngameController), CastleIngameController.GetInstance(), "_additionRegenHP"));

            // Releasing lets the main hero shoot again; the level must then be won within 30 s,
            // with coins shown exactly in _lblCoin.
            Program.Run("call InGameAreaClick OnReleaseTouch");
            Assert.True(GameHost.RunUntil(() => GamePlayController.GetInstance().gameStatus == GameStatus.Win, 30f));
            Assert.True(EnemyWaveManager.Instance.curMoney > 0);
            Assert.Equal(EnemyWaveManager.Instance.curMoney.ToString(), Label("_coinGroup/_lblCoin"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void MainHeroShootsTheNearestEnemyUnlessHeldOrAutoAttackIsOff()
        {
            StartPastTutorial();
            Play(0, LevelMode.Easy);
            // An enemy whose private HP is below its model's blood has been hit; a floating
            // TextDamage object must also exist.
            Assert.True(GameHost.RunUntil(() => Enemies().Any(e => Hp(e) < e._curEnemy.blood), 10f));
            Assert.Contains(GameHost.AllObjects(true), g => g.GetComponent<Solrezo.Base.TextDamage>() != null);

            Program.Run("call InGameAreaClick OnHoldDownTouch");
            EngineLoop.Advance(1f);
            AssertNoHits();

            Program.Run("call InGameAreaClick OnReleaseTouch");
            Program.Run("click toggleAutoAttack");
            Program.Run("click toggleAutoSkill");
            // Each toggle must store 0 under its key; the default of 1 makes an unwritten key fail
            // the check.
            Assert.Equal(0, PlayerPrefs.GetInt("AutoAttack", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("AutoSkill", 1));
            EngineLoop.Advance(1f);
            AssertNoHits();
            Assert.Empty(EngineLoop.Errors);
        }

        private static float Fill(int slot)
        {
            // fillAmount of the slot's fill image: the tests treat 0 as ready and anything above 0
            // as cooling down.
            return GameHost.Find("btnSkill" + slot + "/imgBgFill").GetComponent<Image>().fillAmount;
        }

        private static string AimAt(Enemy target)
        {
            // World position times Camera.PixelsPerUnit gives screen pixels, and the drag runs
            // from 100 pixels below the target up to it; with 100 pixels per unit, a target at
            // (1.5, 2) gives drag 150 100 150 200.
            Vector3 p = target.transform.position * Camera.PixelsPerUnit;
            // Invariant formatting writes the numbers with a dot as the decimal separator whatever
            // the machine's culture.
            return FormattableString.Invariant($"drag {p.x} {p.y - 100} {p.x} {p.y}");
        }

        [Fact]
        public void SkillsAutoCastThenAimLineAndAreaAndHealWithCooldowns()
        {
            StartPastTutorial();
            GameDataManager.GetInstance().GetMainHero().level = 5;
            GameDataManager.GetInstance().GetMainHero().evolutionLevel = 2;
            Play(2, LevelMode.Easy);
            // Waits for skill 1 to be ready and then for auto-skill to cast it, before auto-skill
            // is switched off for the manual casts.
            Assert.True(GameHost.RunUntil(() => Fill(1) == 0, 6f));
            Assert.True(GameHost.RunUntil(() => Fill(1) > 0, 6f));
            Program.Run("click toggleAutoSkill");

            // Skill 2 casts on click with no aiming: its cooldown starts and Buff_12 appears under
            // _buffController.
            Program.Run("click btnSkill2");
            Assert.True(Fill(2) > 0);
            Assert.NotNull(GameHost.Find("_buffController/Buff_12"));

            // Skill 3 aims first: time slows to 0.2 and the _skillAoe marker shows until the drag
            // ends and time returns to 1.
            Program.Run("click btnSkill3");
            Assert.Equal(0.2f, Time.timeScale);
            Assert.True(GameHost.Find("_skillAoe").activeSelf);
            // Picks the enemy lowest on screen, the one with the smallest y.
            Enemy target = Enemies().OrderBy(e => e.transform.position.y).First();
            float before = Hp(target);
            Program.Run(AimAt(target));
            Assert.Equal(1f, Time.timeScale);
            EngineLoop.Advance(0.1f);
            Assert.True(Hp(target) < before);
            Assert.True(Fill(3) > 0);

            // Up to 11 s are allowed for skill 1's cooldown to end; skill 1 then also aims with
            // slowed time.
            Assert.True(GameHost.RunUntil(() => Fill(1) == 0, 11f));
            Program.Run("click btnSkill1");
            Assert.Equal(0.2f, Time.timeScale);
            Program.Run(AimAt(Enemies()[0]));
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Fill(1) > 0);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void ShamanWardRaisesTheCastlesArmorAndRegainForItsDuration()
        {
            StartPastTutorial();
            // Main hero 2 is unlocked and selected before its ward skill is tuned.
            GameItemManager.GetInstance().UnlockMainHero(2);
            Player.mainHero = 2;
            GameDataManager.GetInstance().GetMainHero().level = 5;
            // A level 3 Ward whose duration grows 1 s a level lasts 5 + 2 s.
            SkillModel ward = GameDataManager.GetInstance().GetMainHero().skillList[1];
            (ward.level, ward.lvUpDuaration) = (3, 1f);
            Play(0, LevelMode.Easy);
            Program.Run("click toggleAutoSkill");
            Assert.True(GameHost.RunUntil(() => Fill(2) == 0, 6f));
            Program.Run("click btnSkill2");
            Func<string, object> castle = name => Private(typeof(CastleIngameController), CastleIngameController.GetInstance(), name);
            // The ward's effects are held in the castle's private armorBulf and regainBuff; each
            // tuple holds boxed floats that are compared by value.
            Assert.Equal((14f, 7f), (castle("armorBulf"), castle("regainBuff")));
            EngineLoop.Advance(4.5f);
            Assert.Equal((14f, 7f), (castle("armorBulf"), castle("regainBuff")));
            EngineLoop.Advance(2f);
            // After 4.5 s the buffs must still hold, and after 2 s more both must be cleared to 0.
            Assert.Equal((0f, 0f), (castle("armorBulf"), castle("regainBuff")));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void AlliesFireTheirOwnProjectilesAtTheEnemies()
        {
            StartPastTutorial();
            Play(0, LevelMode.Easy, 4, 7, 8, 1);
            // Holding the play area stops only the main hero.
            Program.Run("call InGameAreaClick OnHoldDownTouch");
            // The three projectile waits run one after another, so their limits add up to at most
            // 20 s before the 30 s wait for the win.
            Assert.True(GameHost.RunUntil(() => Object.FindObjectOfType<FireMageBallByDirection>() != null, 10f));
            Assert.True(GameHost.RunUntil(() => Object.FindObjectOfType<solrezo.VFX.GiantGuardianLighting>() != null, 5f));
            Assert.True(GameHost.RunUntil(() => Object.FindObjectOfType<EntRockByDirection>() != null, 5f));
            Assert.True(GameHost.RunUntil(() => GamePlayController.GetInstance().gameStatus == GameStatus.Win, 30f));
            Assert.Empty(EngineLoop.Errors);
        }

        private static object Private(Type type, object target, string name)
        {
            // GetField with these flags finds only fields declared on type itself, not private
            // ones of its base classes, so callers pass the declaring type, as with typeof(Enemy)
            // for the boss's shield.
            return type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>Each frame's castle HP drop over the given seconds.</summary>
        private static List<float> CastleDrops(float seconds)
        {
            // Runs one frame at a time until the given seconds have passed, recording each frame's
            // HP loss rounded to 0.1 and skipping frames where HP holds or rises; at 0.02 s a
            // frame, 5.5 s is about 275 frames, and summing t in floats may add or drop one.
            var drops = new List<float>();
            for (float t = 0; t < seconds; t += EngineLoop.FrameTime)
            {
                float before = Castle();
                EngineLoop.RunFrame();
                if (Castle() < before)
                {
                    drops.Add(MathF.Round(before - Castle(), 1));
                }
            }
            return drops;
        }

        /// <summary>A drop of the value, or of the value less one regen tick landing in the same frame.</summary>
        private static void AssertDrop(float value, float drop)
        {
            float regen = CastleManager.GetInstance().curCastleModel.listLevelUp[0].regain;
            // For example, a value of 12.34 with a regen of 2 accepts a drop of 12.3 or 10.3.
            Assert.Contains(drop, new[] { MathF.Round(value, 1), MathF.Round(value - regen, 1) });
        }

        [Fact]
        public void TombKeeperCastsThornDotStunAndShieldThenAttacksWhileTheWhiteMageHealsTheCastle()
        {
            StartPastTutorial();
            Play(2, LevelMode.Easy, 6);
            Program.Run("click toggleAutoSkill");
            // Waits until the Tomb Keeper is the only live enemy, then holds the play area so the
            // main hero stops shooting.
            Assert.True(GameHost.RunUntil(() => Enemies().Length == 1 && Enemies()[0] is BossTombKeeper, 20f));
            Program.Run("call InGameAreaClick OnHoldDownTouch");
            BossTombKeeper boss = (BossTombKeeper)Enemies()[0];
            float y = boss.transform.position.y;
            // Same armor divisor as the castle test: 1 + 0.005 × (hero armor + first castle level
            // armor).
            float armor = 1f + 0.005f * (GameDataManager.GetInstance().playerData._mainHeroData.GetHeroArmor() + CastleManager.GetInstance().curCastleModel.listLevelUp[0].armor);
            // The boss's private bulletPrefab supplies the thorn's dpsTime and dpsDamage for the
            // expected drops.
            ThornBullet prefab = ((GameObject)Private(typeof(BossTombKeeper), boss, "bulletPrefab")).GetComponent<ThornBullet>();

            Assert.True(GameHost.RunUntil(() => Object.FindObjectOfType<ThornBullet>() != null, 25f));
            // The boss must have moved down from where it was first seen by the time the thorn
            // appears.
            Assert.True(boss.transform.position.y < y);
            List<float> drops = CastleDrops(1.5f + prefab.dpsTime + 1);
            // Expects one impact and then dpsTime + 1 ticks: with dpsTime 3, the 5.5 s window
            // holds 5 drops, the first twice the boss's damage through armor and the rest
            // dpsDamage each.
            Assert.Equal(1 + prefab.dpsTime + 1, drops.Count);
            AssertDrop(boss._curEnemy.damage * 2 / armor, drops[0]);
            Assert.All(drops.Skip(1), d => AssertDrop(prefab.dpsDamage, d));

            MainHeroIngameController hero = GameHost.Find("MainHero/MainHero1(Clone)").GetComponent<MainHeroIngameController>();
            SupportHeroInGameController mage = GameHost.Find("leftHero1/WhiteMageHero(Clone)").GetComponent<SupportHeroInGameController>();
            // A hero counts as stunned while _curHeroStatus is TiedUp; the field is read on
            // MainHeroIngameController for the main hero and on SupportHeroInGameController for
            // anything else.
            Func<object, bool> stunned = h => (MainHeroStatus)Private(h.GetType() == typeof(MainHeroIngameController) ? h.GetType() : typeof(SupportHeroInGameController), h, "_curHeroStatus") == MainHeroStatus.TiedUp;
            Assert.False(stunned(hero));
            // The stun must reach the main hero and the White Mage together and wear off within
            // 2.1 s.
            Assert.True(GameHost.RunUntil(() => stunned(hero), 20f));
            Assert.True(stunned(mage));
            EngineLoop.Advance(2.1f);
            Assert.False(stunned(hero) || stunned(mage));

            // Once the shield field on Enemy is positive, the hold is released so the heroes' next
            // hit lands while it is up.
            Assert.True(GameHost.RunUntil(() => (float)Private(typeof(Enemy), boss, "shield") > 0, 15f));
            float before = Hp(boss);
            Program.Run("call InGameAreaClick OnReleaseTouch");
            Assert.True(GameHost.RunUntil(() => Hp(boss) < before, 5f));
            HeroDataModel[] shooters = { (HeroDataModel)Private(typeof(MainHeroIngameController), hero, "_heroDataModel"), mage.GetHeroDataModel() };
            // Possible losses are each shooter's normal or critical hit, damage × (1 + crit /
            // 100), divided by 1 + 0.005 × boss armor and halved; damage 40 at armor 20 gives 40 /
            // 1.1 × 0.5 ≈ 18.2.
            var halfHits = shooters.SelectMany(m => new[] { m.damage, m.damage * (1 + m.crit / 100f) }).Select(d => MathF.Round(d / (1f + 0.005f * boss._curEnemy.armor) * 0.5f, 1));
            Assert.Contains(MathF.Round(before - Hp(boss), 1), halfHits);
            Program.Run("call InGameAreaClick OnHoldDownTouch");

            Assert.True(GameHost.RunUntil(() => boss.enemyStatus == Enemy.EnemyStatus.Attack, 20f));
            // Once the boss attacks and the castle reports lost HP, one more frame must show the
            // White Mage's heal of half its damage.
            Assert.True(GameHost.RunUntil(() => CastleIngameController.GetInstance().IsCastleHPDown(), 20f));
            EngineLoop.Advance(0.02f);
            float healing = GameHost.Find("leftHero1").GetComponent<AlliesHeroIngame>().GetHeroDataModel().damage / 2f;
            Assert.Equal(healing, (float)Private(typeof(CastleIngameController), CastleIngameController.GetInstance(), "_additionRegenHP"));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void PauseStopsTheGameContinueResumesReplayReloadsHomeGoesHome()
        {
            StartPastTutorial();
            Play(0, LevelMode.Easy);
            // Escape must pause: Pause status, time frozen at 0 and popupPause shown.
            Program.Run("key escape");
            EngineLoop.Advance(0.1f);
            Assert.Equal(GameStatus.Pause, GamePlayController.GetInstance().gameStatus);
            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(GameHost.Find("popupPause"));
            // ResetTimeScale, called directly, must by itself bring timeScale back to 1 before
            // Continue is clicked.
            Program.Run("call GamePopupInGameController ResetTimeScale");
            Assert.Equal(1f, Time.timeScale);
            Program.Run("click btnContinue");
            EngineLoop.Advance(0.1f);
            Assert.Equal(GameStatus.Play, GamePlayController.GetInstance().gameStatus);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(GameHost.Find("popupPause"));

            // Pausing the application must also put the game into Pause.
            EngineLoop.ApplicationPause(true);
            EngineLoop.Advance(0.1f);
            Assert.Equal(GameStatus.Pause, GamePlayController.GetInstance().gameStatus);
            GamePlayController paused = GamePlayController.GetInstance();
            Program.Run("click btnReplay");
            EngineLoop.Advance(0.5f);
            // Replay reloads the scene, so GetInstance must return a different controller that is
            // playing.
            Assert.NotSame(paused, GamePlayController.GetInstance());
            Assert.Equal(GameStatus.Play, GamePlayController.GetInstance().gameStatus);

            // Escape opens the pause popup again, and its Home button must lead to HomeScene.
            Program.Run("key escape");
            Program.Run("click btnHome");
            EngineLoop.Advance(0.5f);
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
