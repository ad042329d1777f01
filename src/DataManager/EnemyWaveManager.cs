/*
 * Runs a level's enemy waves: after a short start delay it loads the level model, shows its name
 * and stage, warms the enemy pool, then chains one coroutine per wave. Each wave waits its delay,
 * then starts one coroutine per enemy entry that spawns the enemy after a random pause, places it
 * on a grid of this object's children, scales its health by difficulty and subscribes to its
 * events. Deaths come back through OnEnemyDieing, which drops a coin and declares the win once the
 * last wave has started, every wave enemy has spawned and the live list is empty. curMoney,
 * listEnemy and _spawnedEnemyCount are shared by these coroutines and callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solrezo.Base;
using Solrezo.DK.Analytics;
using Solrezo.DK.UI;
using Solrezo.UI.Ingame;
using solrezo.BaseController;
using solrezo.enemy;
using solrezo.model;
using solrezo.UI.Controllers;
using Solrezo.Utility;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.DataManager
{
    public class EnemyWaveManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it points at whichever manager ran Awake last; other objects reach the
        /// wave manager through it.
        /// </summary>
        public static EnemyWaveManager Instance { get; private set; }
        [SerializeField]
        Text lblWaveNumb;
        [SerializeField]
        Text lblLevelName;
        [SerializeField]
        Text lblTimeNextWave;
        [SerializeField]
        GameObject[] enemyPreFabs;
        [SerializeField]
        int curWave;
        [SerializeField]
        float curTime = 5f;
        bool waveStart;
        bool checkEndGame;
        [SerializeField]
        private PanelWaveStep _panelWaveStep;
        [SerializeField]
        private WaveProgressBar _waveProgressBar;
        LevelModel currentLevel;
        [SerializeField]
        Text lblMoney;
        [SerializeField]
        private CoinGroup _coinGroup;
        [SerializeField]
        private GameObject _coinPrefab;
        [SerializeField]
        private SpawnPool _coinSpawnPool;
        public int curMoney = 0;
        [SerializeField]
        List<Enemy> listEnemy = new List<Enemy>();
        [SerializeField]
        private Transform[] bossPos;
        [SerializeField]
        SpawnPool _spawnPool;
        [SerializeField]
        private Text lblNumbEnemy;
        /// <summary>
        /// Counts enemies spawned from wave entries only; the progress bar and the end-of-level
        /// check compare it with the level's enemy total.
        /// </summary>
        private int _spawnedEnemyCount = 0;

        void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            StartCoroutine(GameStart());
        }


        public SpawnPool GetEnemyPool()
        {
            return _spawnPool;
        }

        public LevelModel GetLevelMode()
        {
            return currentLevel;
        }

        IEnumerator GameStart()
        {
            // The short wait lets the prefab, map and data singletons come up before they are
            // read.
            yield return new WaitForSeconds(0.2f);
            enemyPreFabs = GamePrefabsManager.GetInstance().enemyPrefabs;
            // The tutorial always plays the fixed level id 1, zone 0, whatever level the player
            // selected.
            if (GamePlayController.GetInstance().isTutorial)
            {
                var levelSaveModel = new LevelSaveModel()
                {
                    id = 1, zoneID = 0, levelJsonPath = "Level_1_0.json"
                };
                currentLevel = MapManager.GetInstance().GetLevel(levelSaveModel);
            }
            else
            {
                currentLevel = MapManager.GetInstance().GetLevel(GameDataManager.GetInstance().curLevelSelect);
            }
            lblLevelName.text =
                $"Stage {currentLevel.zoneId}_{currentLevel.id} {currentLevel.leveMode.ToString()}";
            _panelWaveStep.ShowStage(currentLevel.id, currentLevel.LevelDescription);
            _waveProgressBar?.SetUp();
            yield return new WaitForSeconds(0.1f);
            // Spawns and at once despawns one instance per goal entry, so the pool already holds
            // an instance of each goal prefab before the first wave; enemyID 1 maps to
            // enemyPreFabs[0].
            for (int i = 0; i < currentLevel.listEnemyGoal.Count; i++)
            {
                var enemyGoal = currentLevel.listEnemyGoal[i];
                var enemyGo = _spawnPool.Spawn(enemyPreFabs[enemyGoal.enemyID - 1]).gameObject;
                enemyGo.transform.position = transform.GetChild(0).position;
                _spawnPool.Despawn(enemyGo.transform);
            }

            yield return new WaitForSeconds(0.2f);
            // A level with no waves never starts the wave chain, so checkEndGame stays false and
            // the win popup is never raised from here.
            if (currentLevel.listWaveLevel.Count > 0)
            {
                curWave = 0;
                StartCoroutine(SpawnEnemy());
            }

            if (_coinGroup != null && _coinGroup.enabled)
            {
                _coinGroup.SetText(this.curMoney);
            }
        }

        public LevelModel GetCurrentLevel()
        {
            return currentLevel;
        }

        public Enemy[] GetNereastEnemies(Vector2 from, int amount)
        {
            return null;
        }

        public void CollectMoney(int value)
        {
            this.curMoney += value;
            // The money total always updates, but the label only refreshes while the coin group's
            // parent is active.
            if (_coinGroup != null && _coinGroup.transform.parent.gameObject.activeSelf)
            {
                _coinGroup.SetText(this.curMoney);
            }
        }

        IEnumerator SpawnEnemy()
        {
            WaveModel _curWave = currentLevel.listWaveLevel[curWave];
            curTime = _curWave.delayTime;

            waveStart = true;
            // The next wave's delay starts as soon as the previous wave is launched, not when its
            // enemies die.
            yield return new WaitForSeconds(_curWave.delayTime);
            // If the game is paused or over, curWave is left unchanged and the same wave is
            // retried after another full delay.
            if (GamePlayController.GetInstance().gameStatus == GameStatus.Play)
            {
                _panelWaveStep.ShowWave(curWave+1, currentLevel.listWaveLevel.Count);
                lblWaveNumb.text = string.Format("Wave {0}/{1}", curWave + 1, currentLevel.listWaveLevel.Count);
                for (int i = 0; i < _curWave.listEnemy.Count; i++)
                {
                    // Each entry gets its own coroutine; only the first is flagged as the start of
                    // a new wave for the progress bar, and the wave number passed is one-based.
                    StartCoroutine(SpawmEnemyRandom(_curWave, i, i == 0, curWave + 1));
                }

                // Incremented before the check below, so after launching the last of 3 waves
                // curWave is 3 and checkEndGame is set.
                curWave++;
                waveStart = false;

                if (curWave < currentLevel.listWaveLevel.Count)
                {
                    StartCoroutine(SpawnEnemy());
                }
                else
                {
                    checkEndGame = true;
                }
            }
            else
            {
                StartCoroutine(SpawnEnemy());
            }
        }

        IEnumerator SpawmEnemyRandom(WaveModel currentWave, int index, bool isNewWave = false, int newWaveIndex = 0)
        {
            // Spreads the enemies of one wave over up to one second.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1f));
            EnemyWaveModel enemyWave = currentWave.listEnemy[index];
            EnemyModel en = GameDataManager.GetInstance().GetEnemyWithID(enemyWave.enemyID);
            GameObject enemy = _spawnPool.Spawn(enemyPreFabs[en.charID - 1]).gameObject;
            // Spawn points are this object's children read as rows of 21, e.g. posX 3, posY 2
            // gives child 2*21+3 = 45.
            int pos = (enemyWave.posY * 21) + (enemyWave.posX);

            // The EnemyModel is the object held in the catalogue list, so blood is recomputed from
            // trueBlood on every spawn rather than compounding; e.g. trueBlood 100 with hardFactor
            // 1.5 gives 150. Other modes leave blood as last set.
            switch (currentLevel.leveMode)
            {
                case LevelMode.Easy:
                    en.blood = en.trueBlood * currentLevel.easyFactor;
                    break;
                case LevelMode.Normal:
                    en.blood = en.trueBlood * currentLevel.normalFactor;
                    break;
                case LevelMode.Hard:
                    en.blood = en.trueBlood * currentLevel.hardFactor;
                    break;
            }

            enemy.transform.position = transform.GetChild(pos).position;
            Enemy info = enemy.GetComponent<Enemy>();
            // These handlers are removed again in OnEnemyDieing, so a pooled instance reused later
            // does not collect duplicate subscriptions.
            info.OneEnemySpawning += OneEnemySpawning;
            info.OnEnemyDieing += OnEnemyDieing;
            info.OneEnemyAttacking += OneEnemyAttacking;
            info._curEnemy = en;
            info.SetBossPos(bossPos);
            info.SetEnemy(en);
            listEnemy.Add(info);

            _spawnedEnemyCount++;
            // Runs only after the random delay, so the count reaches the level total only once
            // every wave enemy is actually on the field.
            _waveProgressBar.UpdateProgress(_spawnedEnemyCount, isNewWave, newWaveIndex);
        }

        /// <summary>
        /// Registers an enemy created outside the wave loop using the catalogue entry for parentID;
        /// hp is passed on to SetEnemy, -1 by default. If the id is unknown the enemy is logged and
        /// not registered.
        /// </summary>
        public void AddEnemy(Enemy info, int parentID, int hp = -1)
        {
            EnemyModel en = GameDataManager.GetInstance().GetEnemyWithID(parentID);
            if (en == null)
            {
                MPHelper.DebugLog("curEnemy == null");
                return;
            }

            info.OnEnemyDieing += OnEnemyDieing;
            info.OneEnemyAttacking += OneEnemyAttacking;
            info.OneEnemySpawning += OneEnemySpawning;
            info._curEnemy = en;
            info.SetEnemy(en, hp);
            // The collider is switched on here, and the enemy is added to listEnemy, so it must
            // die before the win check can pass; it does not raise _spawnedEnemyCount.
            info.GetCollider().enabled = true;
            listEnemy.Add(info);
        }

        void OneEnemySpawning(Enemy enemy)
        {
        }

        /// <summary>
        /// Called through the OnEnemyDieing event for every enemy subscribed by the spawn methods.
        /// </summary>
        public void OnEnemyDieing(Enemy enemy)
        {
            //Gửi log killed mọi quái ngoại trừ tutorial
            if (!GamePlayController.GetInstance().isTutorial)
            {
                GameStats.Instance.AddNewKillStat(enemy._curEnemy.charID, 1);
            }

            listEnemy.Remove(enemy);
            // A fresh refund is rolled between the model's min and max on each death; the coin
            // below carries it to the coin group.
            enemy._curEnemy.coinRefund = UnityEngine.Random.Range(enemy._curEnemy.minCoinRefund, enemy._curEnemy.maxcoinRefund);
            // Unsubscribing before despawn keeps a reused pooled instance from firing these
            // handlers twice.
            enemy.OneEnemySpawning -= OneEnemySpawning;
            enemy.OnEnemyDieing -= OnEnemyDieing;
            enemy.OneEnemyAttacking -= OneEnemyAttacking;

            if (!GamePlayController.GetInstance().isTutorial)
            {
                var coin = _coinSpawnPool.Spawn(_coinPrefab, enemy.transform.position, Quaternion.identity)
                    .GetComponent<EnemyCoin>();
                coin.SetData(enemy._curEnemy.coinRefund, _coinGroup.transform.position);
            }


            // The last wave's enemies may still be waiting on their random delay, so the win also
            // waits until every wave enemy has spawned.
            if (listEnemy.Count == 0 && checkEndGame && _spawnedEnemyCount == currentLevel.GetLeveEnemyAmount())
            {
                // Cleared first so a second death in the same frame cannot queue another win.
                checkEndGame = false;
                GamePlayController.GetInstance().DoSlowMotion(() =>
                {
                    //Không hiện popup thắng nếu đã gameover
                    if (GamePlayController.GetInstance().gameStatus == GameStatus.GameOver)
                    {
                        return;
                    }

                    GamePopupInGameController.GetInstance().ShowPopupWin();
                });
            }

            // A zero-length move with a 2-second delay serves as a timer, leaving the body visible
            // for 2 seconds before it returns to the pool.
            LeanTween.move(enemy.gameObject, enemy.transform.position, 0).setDelay(2f).setOnComplete(() =>
            {
                _spawnPool.Despawn(enemy.transform);
            });
        }

        void OneEnemyAttacking(Enemy _enemy)
        {
        }

        /// <summary>
        /// Spawns a summoned enemy at the given position with the catalogue model for enemyID,
        /// wires the same three handlers and boss positions, but does not add it to listEnemy or
        /// the spawn count.
        /// </summary>
        public void BossCallEnemySpawn(GameObject enemy, Vector2 pos, int enemyID)
        {
            EnemyModel en = GameDataManager.GetInstance().GetEnemyWithID(enemyID);
            GameObject go = _spawnPool.Spawn(enemy, pos, Quaternion.identity).gameObject;

            Enemy info = go.GetComponent<Enemy>();
            info.OneEnemySpawning += OneEnemySpawning;
            info.OnEnemyDieing += OnEnemyDieing;
            info.OneEnemyAttacking += OneEnemyAttacking;
            info.SetBossPos(bossPos);
            info.SetEnemy(en);
        }
    }
}
