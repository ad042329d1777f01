using System;
using Com.LuisPedroFonseca.ProCamera2D;
using solrezo.BaseController;
using solrezo.bullet;
using solrezo.Character;
using solrezo.DataManager;
using solrezo.enemy;
using solrezo.hero;
using Solrezo.DK.Hero;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// GamePlayScene: the castle, the heroes' attack area, the main hero with its skill buttons, the
    /// four ally slots, the wave manager's spawn grid, the pause popup and the prefabs a battle spawns.
    /// </summary>
    public static class GamePlayScene
    {
        /// <summary>The enemy prefabs (by id - 1) of Splash's GamePrefabsManager, made once per app start.</summary>
        private static void EnemyPrefabs(GamePrefabsManager prefabs)
        {
            GameObject thorn = Bullet<ThornBullet>("ThornBullet");
            thorn.GetComponent<ThornBullet>().dpsDamage = 10;
            thorn.GetComponent<ThornBullet>().dpsTime = 3;
            prefabs.enemyPrefabs = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject g = new GameObject("Enemy" + (i + 1)) { tag = "Enemy", layer = 8 };
                Enemy enemy = i == 4 ? g.AddComponent<BossTombKeeper>() : g.AddComponent<Enemy>();
                g.AddComponent<BoxCollider2D>().isTrigger = true;
                Fields.Set(enemy, "move", Anim("Move"));
                Fields.Set(enemy, "attack", Anim("Attack"));
                Fields.Set(enemy, "idle", Anim("Idle"));
                if (enemy is BossTombKeeper boss)
                {
                    Fields.Set(boss, "skill1", Anim("Skill1"));
                    Fields.Set(boss, "skill2", Anim("Skill2"));
                    Fields.Set(boss, "skill3", Anim("Skill3"));
                    Fields.Set(boss, "bulletPrefab", thorn);
                    Transform[] spots = new Transform[3];
                    for (int p = 0; p < 3; p++)
                    {
                        spots[p] = Fields.Child(g.transform, "AttackPos" + p).transform;
                    }
                    Fields.Set(boss, "listPosAtackNomalPos", spots);
                }
                prefabs.enemyPrefabs[i] = EngineLoop.MakePrefab(g);
            }
        }

        public static void Build()
        {
            if (GamePrefabsManager.GetInstance().enemyPrefabs == null || GamePrefabsManager.GetInstance().enemyPrefabs.Length == 0)
            {
                EnemyPrefabs(GamePrefabsManager.GetInstance());
            }
            GameObject bullet = Bullet<BulletPlayerNormal>("BulletPlayerNormal");
            GameObject castle = new GameObject("Castle") { tag = "Castle" };
            castle.transform.position = new Vector3(0, -3, 0);
            BoxCollider2D wall = castle.AddComponent<BoxCollider2D>();
            wall.isTrigger = true;
            wall.size = new Vector2(14, 1);
            GameObject area = new GameObject("EnemyOnRange");
            area.transform.position = new Vector3(0, 1.5f, 0);
            BoxCollider2D field = area.AddComponent<BoxCollider2D>();
            field.isTrigger = true;
            field.size = new Vector2(14, 9);
            ListEnemyOnRange range = area.AddComponent<ListEnemyOnRange>();
            new GameObject("CameraShake").AddComponent<ProCamera2DShake>().ShakePresets.Add(new ShakePreset { name = "CastleTakeHitPreset" });

            PrefabsInGame heroPrefabs = new GameObject("PrefabsInGame").AddComponent<PrefabsInGame>();
            GameObject[] mains = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject g = new GameObject("MainHero" + (i + 1));
                MainHeroIngameController hero = g.AddComponent<MainHeroIngameController>();
                Fields.Set(hero, "bulletPrefab", bullet);
                Fields.Set(hero, "attack", Anim("Attack"));
                Fields.Set(hero, "idle", Anim("Idle"));
                Fields.Set(hero, "skill", Anim("Skill"));
                mains[i] = EngineLoop.MakePrefab(g);
            }
            Type[] kinds = { typeof(ElftArcherHero), typeof(IceMageHero), typeof(MonkHero), typeof(FireSupportHeroController), typeof(GreenDragonHeroController), typeof(WhiteMageHero), typeof(GiantGuardianController), typeof(EntHeroController), typeof(SeraphHero) };
            GameObject lightning = Fields.Prefab<solrezo.VFX.GiantGuardianLighting>("GiantGuardianLighting");
            GameObject[] shots = { bullet, bullet, bullet, Bullet<FireMageBallByDirection>("FireMageBall"), bullet, bullet, lightning, Bullet<EntRockByDirection>("EntRock"), bullet };
            GameObject[] allies = new GameObject[9];
            for (int i = 0; i < 9; i++)
            {
                GameObject g = new GameObject(kinds[i].Name);
                SupportHeroInGameController ally = (SupportHeroInGameController)g.AddComponent(kinds[i]);
                Fields.Set(ally, "bulletPrefab", shots[i]);
                ally.attack = Anim("Attack");
                ally.idle = Anim("Idle");
                allies[i] = EngineLoop.MakePrefab(g);
            }
            Fields.Set(heroPrefabs, "mainHeroPrefabs", mains);
            Fields.Set(heroPrefabs, "supportPrefabs", allies);

            InGameAreaClick playArea = new GameObject("InGameAreaClick").AddComponent<InGameAreaClick>();
            new GameObject("SkillIngameController").AddComponent<SkillIngameController>();
            MainHeroIngame mainHero = new GameObject("MainHero").AddComponent<MainHeroIngame>();
            mainHero.transform.position = new Vector3(0, -3.5f, 0);
            for (int i = 1; i <= 3; i++)
            {
                SkillHeroInGameUI skill = new GameObject("btnSkill" + i).AddComponent<SkillHeroInGameUI>();
                skill.skillID = i;
                int id = i;
                skill.gameObject.AddComponent<Button>().onClick.AddListener(() => skill.UsedSkill(id));
                Fields.Set(mainHero, "_skill" + i + "UI", skill);
            }
            CastleIngameController castleControl = new GameObject("CastleIngameController").AddComponent<CastleIngameController>();
            string[] slots = { "leftHero1", "rightHero1", "leftHero2", "rightHero2" };
            for (int i = 0; i < 4; i++)
            {
                AlliesHeroIngame slot = new GameObject(slots[i]).AddComponent<AlliesHeroIngame>();
                slot.transform.position = new Vector3(-4 + i * 2.5f, -3.5f, 0);
                Fields.Set(castleControl, slots[i], slot);
            }

            GameObject popups = new GameObject("GamePopupInGameController");
            GamePopupInGameController popupControl = popups.AddComponent<GamePopupInGameController>();
            Fields.Hidden(popupControl, "blackFilter").AddComponent<Image>();
            GamePlayController game = new GameObject("GamePlayController").AddComponent<GamePlayController>();
            Fields.Set(game, "_textDamagePrefab", Fields.Prefab<Solrezo.Base.TextDamage>("TextDamage"));
            Fields.Set(game, "_autoAttack", Toggle("toggleAutoAttack", game.transform, range.OnChangeAutoAttack));
            Fields.Set(game, "_autoSkill", Toggle("toggleAutoSkill", game.transform, on => mainHero.OnChangeAuto()));
            GameObject bg = new GameObject("bgParent");
            Fields.Child(bg.transform, "bgZone1");
            Fields.Set(game, "bgParent", bg);
            Fields.Set(game, "bgPrefabs", new[] { null, EngineLoop.MakePrefab(new GameObject("bgZone2")) });
            Transform pause = Fields.Hidden(popupControl, "popupPause").transform;
            pause.gameObject.AddComponent<PopupController>();
            Fields.Button(pause, "btnContinue", () => { popupControl.ClosePopup(); game.ContinueGame(); });
            Fields.Button(pause, "btnReplay", game.ReplayGame);
            Fields.Button(pause, "btnHome", game.HomeScene);
            Fields.Hidden(popupControl, "popupUnlockSupport").AddComponent<PopupController>();
            EndPopups.Build(popups);

            GameObject waves = new GameObject("EnemyWaveManager");
            for (int y = 0; y < 4; y++)
            {
                for (int x = 0; x < 21; x++)
                {
                    Fields.Child(waves.transform, "cell" + x + "_" + y).transform.position = new Vector3(-5 + x * 0.5f, 6 + y * 0.5f, 0);
                }
            }
            EnemyWaveManager waveManager = waves.AddComponent<EnemyWaveManager>();
            Fields.Set(waveManager, "_coinPrefab", Fields.Prefab<Solrezo.UI.Ingame.EnemyCoin>("EnemyCoin"));
        }

        private static Toggle Toggle(string name, Transform parent, Action<bool> changed)
        {
            Toggle toggle = Fields.Child<Toggle>(parent, name);
            toggle.onValueChanged.AddListener(on => changed(on));
            return toggle;
        }

        private static GameObject Bullet<T>(string name) where T : Component
        {
            GameObject g = Fields.Prefab<T>(name);
            CircleCollider2D hit = g.AddComponent<CircleCollider2D>();
            hit.isTrigger = true;
            hit.radius = 0.2f;
            return g;
        }

        private static AnimationReferenceAsset Anim(string name)
        {
            return new AnimationReferenceAsset { name = name };
        }
    }
}
