/*
 * Runs one battle scene and serves as its static instance, which Start registers. It tracks
 * GameStatus and routes Escape and app-pause events to the pause popup, continue or scene change.
 * It restores the auto-attack and auto-skill toggles and swaps the background for the level's
 * zone. DoSlowMotion and Update together ramp Time.timeScale back to 1 and then run a stored
 * callback. While that ramp runs, pause, continue, replay and Escape during play are ignored.
 * Helper methods spawn buff particles and floating damage text from pools.
 */
using System;
using DG.Tweening;
using Solrezo.Base.Utils;
using Solrezo.Base.Extensions;
using Solrezo.DK.UI;
using Solrezo.DK.UI.BuffDebuff;
using solrezo.ui;
using solrezo.enemy;
using solrezo.Character;
using solrezo.DataManager;
using PathologicalGames;
using UnityEngine;
using Solrezo.DK.Setting;
using Firebase.Analytics;
using UnityEngine.UI;


namespace solrezo.BaseController
{
	public enum GameStatus
	{
		Play,
		Pause,
		GameOver,
		Win,
		Idle
	};
	public class GamePlayController : BaseGameController
	{

        /// <summary>
        /// Stays Idle until Start switches it to Play.
        /// </summary>
        public GameStatus gameStatus = GameStatus.Idle;

        private static GamePlayController instance;

        public Camera GameCamera;
        public Transform castle;
        public ListEnemyOnRange EnemyOnRange;

        public Text fpsText;
        public float deltaTime = 0.0f;

        [SerializeField] private BuffDebuffUIController _buffController;

        [SerializeField] private SpawnPool _particlePool;

        [Header("Skill UI")] [SerializeField] private SkillGroupUI _skillGroup;

        [Header("Text Damage Prefab")] [SerializeField]
        private GameObject _textDamagePrefab;

        [Header("Timescale")] [SerializeField] private float _slowDuration = 0.5f;
        [SerializeField] private float _slowMotionFactor = 0.05f;
        [SerializeField] private Toggle _autoAttack;
        [SerializeField] private Toggle _autoSkill;

        /// <summary>
        /// Runs once, when the slow-motion ramp reaches 1.
        /// </summary>
        private System.Action _afterSlowMotionAction;

        [Header("Color Settings")] public GameColorSetting _colorSettings;
        
		[Header("Enemy Shader")]
		public Shader EnemyTintShader;
        public Shader EnemyDeadShader;

        [Header("BG Zone")]
        [SerializeField]
        GameObject bgParent;
        [SerializeField]
        GameObject[] bgPrefabs;

        public bool isTutorial = false;

        private bool _isSlowMotion;

        public static GamePlayController GetInstance()
        {
            return instance;
        }

		public override void Start()
		{
			base.Start();
            fpsText.text = "";
            GameUIManager.GetInstance().inGamePlay = true;
            EnemyBulf.GetInstance().ResetBulf();
            // The instance is assigned only after base.Start, so GetInstance returns null for
            // anything that asks earlier.
            instance = this;
            gameStatus = GameStatus.Play;
            
            // The preference is written to 1 before either branch, so the non-tutorial read below
            // always turns the auto-attack toggle on.
            PlayerPrefs.SetInt("AutoAttack", 1);
            if (isTutorial)
            {
                PlayerPrefs.SetInt("AutoSkill", 0);
                PlayerPrefs.SetInt("AutoAttack", 1);
                _autoAttack.isOn = true;
                _autoSkill.isOn = false;
            }
            else
            {
                var levelModel = MapManager.GetInstance().GetLevel(GameDataManager.GetInstance().curLevelSelect);
                // Zone 1 keeps the scene's default background. Higher zones hide the first child
                // and add bgPrefabs[zoneId - 1], so zone 3 uses bgPrefabs[2]; the array needs at
                // least zoneId entries.
                if (levelModel.zoneId > 1)
                {
                    bgParent.transform.GetChild(0).gameObject.SetActive(false);
                    GameObject bg = Instantiate(bgPrefabs[levelModel.zoneId - 1]);
                    bg.transform.SetParent(bgParent.transform);
                    bg.transform.localScale = new Vector3(1, 1, 1);
                }
                _autoAttack.isOn = PlayerPrefs.GetInt("AutoAttack", 1) == 1
                ;

                _autoSkill.isOn = PlayerPrefs.GetInt("AutoSkill", 1) == 1
                ;
                
                // Example event name: level id 5, zone 2, mode value 1 gives "play_level_5_2_1".
                FirebaseAnalytics.LogEvent("play_level_" + levelModel.id+"_"+ levelModel.zoneId +"_"+ (int)levelModel.leveMode);
            }

            SoundManager.GetInstance().PlayBackgroundMusicInGame();
        }

        public override void Update()
		{
			base.Update();
            // Escape pauses during play, resumes from pause, and leaves for HomeScene after a loss
            // or win.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (gameStatus == GameStatus.Play)
                {
                    if (_isSlowMotion) return;
                    GamePopupInGameController.GetInstance().ShowPopupPause();
                    PauseGame();
                }
                else if (gameStatus == GameStatus.Pause)
                {
                    GamePopupInGameController.GetInstance().ClosePopup();
                    ContinueGame();
                }
                else if (gameStatus == GameStatus.GameOver || gameStatus == GameStatus.Win)
                {
                    GotoScene("HomeScene");
                }
            }

            if (!_isSlowMotion) return;
            
            // Unscaled delta is used because scaled delta shrinks with the slow timescale. With
            // _slowDuration 0.5 the scale climbs by 2 per real second, so starting from 0.05 it
            // reaches 1 after about 0.475 s.
            Time.timeScale += (1 / _slowDuration) * Time.unscaledDeltaTime;
            if(Time.timeScale < 1) return;

            // The overshoot is clamped to exactly 1 before the flag clears and the callback runs.
            Time.timeScale = 1;
            _isSlowMotion = false;
            _afterSlowMotionAction?.Invoke();
        }

        public void DoSlowMotion(System.Action action)
        {
            _afterSlowMotionAction = action;
            // Replaces any pending callback, so only the latest caller's action runs.
            Time.timeScale = _slowMotionFactor;
            _isSlowMotion = true;
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }

        public void ContinueGame()
        {
            if (_isSlowMotion) return;
            
            SetTimeScale(1f);
            gameStatus = GameStatus.Play;
            SoundManager.GetInstance().ResumeSound();
        }
        
        public void HomeScene()
        {
            GotoScene("HomeScene");
        }

        public void PauseGame()
        {
            if(_isSlowMotion) return;
            
            // This changes only the status; it leaves Time.timeScale as it is.
            gameStatus = GameStatus.Pause;
        }


        public void ReplayGame()
        {
            if (_isSlowMotion) return;
            SetTimeScale(1.0f);
            // Time.timeScale is global and survives the scene load, so it is reset to 1 first.
            MainController.GetInstance().goToScecen("GamePlayScene");
            SoundManager.GetInstance().ResumeSound();
        }
        
        public void UpdateSkillUI()
        {
            _skillGroup.UpdateSideArea();
        }
        
           
        #region Unity_On_Application_Events

        /// <summary>
        /// Acts only when the app goes to the background during live play and no slow motion is
        /// running; it then shows the pause popup.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (_isSlowMotion) return;
            
            if (!pause)
            {
                return;
            }

            if (gameStatus != GameStatus.Play)
            {
                return;
            }
            GamePopupInGameController.GetInstance().ShowPopupPause();
            PauseGame();

        }

        #endregion
        
        public void MainHeroTakeBuff(Transform target, SkillModel skill)
        {
            // The visual effect is optional, but the buff is added to the UI in every case.
            if (!String.IsNullOrEmpty(skill.prefabPath))
            {
                var buffPrefab = Resources.Load<GameObject>(skill.prefabPath.RemoveRedundantResourceLink());
                if (buffPrefab)
                {
                    SpawnParticle(buffPrefab, target, Vector3.zero);
                }
            }
            
            _buffController.AddBuff(skill);
        }

        public void SpawnParticle(GameObject obj, Transform parent, Vector3 position)
        {
            // Spawns at the parent's world position and parents the particle so it follows the
            // target.
            _particlePool.Spawn(obj, parent.position, Quaternion.identity, parent); 
        }

        public void ShowTextDamage(int damage, bool isCrit, Vector3 pos)
        {
            var poolIngame = PoolManager.Pools["IngameItems"];
            // The text appears one unit above the hit point, taken from the "IngameItems" pool.
            var textDamageObj = poolIngame.Spawn(_textDamagePrefab, new Vector3(pos.x, pos.y+1, pos.z), Quaternion.identity);
            textDamageObj.GetComponent<Solrezo.Base.TextDamage>().Show(damage, isCrit);
        
        }    
        
        public void ShowTextDamage(string content, bool isCrit, Vector3 pos)
        {
            var poolIngame = PoolManager.Pools["IngameItems"];
            var textDamageObj = poolIngame.Spawn(_textDamagePrefab, new Vector3(pos.x, pos.y+1, pos.z), Quaternion.identity);
            textDamageObj.GetComponent<Solrezo.Base.TextDamage>().Show(content, isCrit);
        
        }
    }
}
