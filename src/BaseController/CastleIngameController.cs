/*
 * Runs the castle's health during a battle. It loads the castle level and the hero lineup, sums
 * the starting health, regenerates health once a second, and subtracts damage from enemy hits and
 * damage-over-time ticks until health reaches zero and the game is lost. Start reads CastleManager
 * data and launches LoadHero, which sets blood, curBlood and maxCastleBlood only after a 0.2 s
 * wait, so until then those fields stay zero. Both EnemyAttack overloads share the same
 * buff-then-armor damage formula, tutorial floor, game-over switch and blinking overlay. Temporary
 * regen and armor buffs come from UsedSkillSupport and expire through a single timer coroutine;
 * ally slots 1 to 4 map to leftHero1, rightHero1, leftHero2 and rightHero2 here and in
 * StunAllHero.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using solrezo.bullet;
using solrezo.Character;
using solrezo.DataManager;
using solrezo.enemy;
using solrezo.model;
using solrezo.hero;
using UnityEngine;
using UnityEngine.UI;


namespace solrezo.BaseController
{
    public class CastleIngameController : MonoBehaviour
    {
        /// <summary>
        /// Single live instance, set in Awake; a second copy in the scene destroys its own
        /// GameObject and leaves the first in place.
        /// </summary>
        private static CastleIngameController _instance;

        #region Castle fields

        [Header("Castle hit settings")]
        [SerializeField]
        private Image _imgCastleTakeDmg;
        [SerializeField]
        private float _timeCastleToHitColor = 0.5f;
        [SerializeField]
        private float _timeCastleToDefaultColor = 0.5f;
        [SerializeField]
        private Ease _easeCastleToHit = Ease.OutCubic;
        [SerializeField]
        private Ease _easeCastleToDefault = Ease.Linear;

        #endregion
        [SerializeField]
        private Image imgHeath;
        [SerializeField]
        private Text lblBlood;
        [SerializeField]
        private MainHeroIngame mainHero;

        [SerializeField]
        private AlliesHeroIngame leftHero1;
        [SerializeField]
        private AlliesHeroIngame leftHero2;

        [SerializeField]
        private AlliesHeroIngame rightHero1;
        [SerializeField]
        private AlliesHeroIngame rightHero2;

        /// <summary>
        /// Set once the loss popup has been shown, so a later hit or damage tick cannot raise it
        /// again.
        /// </summary>
        bool isGameOver = false;
        HeroData _mainHeroData;

        /// <summary>
        /// After LoadHero runs, this holds the full starting health and is the divisor for the
        /// health bar fill; before that it is zero.
        /// </summary>
        float blood = 0;
        float curBlood = 0;
        float castleArmor = 0;
        CastleModel curCastleModel;
        CastleDBModel curCastleDBModel;
        Dictionary<int, CharacterModel> listSupportHero;
        int supportBlood = 0;
        float counterTime = 0;

        /// <summary>
        /// Upper bound for regeneration in Update; LoadHero sets it to the same value as blood.
        /// </summary>
        float maxCastleBlood = 0;
        /// <summary>
        /// Temporary skill buffs: UsedSkillSupport replaces them rather than adding to them, and
        /// UsedSkillBulf resets them to zero.
        /// </summary>
        float regainBuff = 0;
        float armorBulf = 0;
        [SerializeField]
        private bool isTutorial;

        CastleLevelupModel _castleLevel;

        /// <summary>
        /// Handle to the running buff timer, kept so a new buff can stop the old timer before that
        /// timer clears the new values.
        /// </summary>
        IEnumerator skillBulfEnumerator = null;
        [SerializeField]
        private bool _imortalMode;

        HeroData _heroData;

        /// <summary>
        /// Stops overlapping hits from starting a second overlay blink; only the blink tween's
        /// final callback clears it.
        /// </summary>
        bool _isCastleBlinking = false;

        public static CastleIngameController GetInstance()
        {
            return _instance;
        }
        void Awake()
        {
            if (_instance)
            {
                Destroy(this.gameObject);
                return;
            }
            _instance = this;
        }

        void OnDestroy()
        {
            // Start raises hero levels for the tutorial, so on teardown the support heroes' levels
            // are set back to 1 and the AutoAttack preference is saved as 0.
            if (isTutorial)
            {
                foreach (var item in listSupportHero.Keys)
                {
                    listSupportHero[item].level = 1;
                }

                PlayerPrefs.SetInt("AutoAttack", 0);
                PlayerPrefs.Save();
            }
        }

        void Start()
        {
            CastleManager.GetInstance().GetCastleData();
            curCastleModel = CastleManager.GetInstance().curCastleModel;
            curCastleDBModel = CastleManager.GetInstance().curCastleDBModel;

            // The tutorial always uses the last level-up entry; a normal run uses the entry for
            // the castle's current level, so level 3 reads index 2.
            if (isTutorial)
                _castleLevel = curCastleModel.listLevelUp[curCastleModel.listLevelUp.Count - 1];
            else
                _castleLevel = curCastleModel.listLevelUp[curCastleModel.level - 1];

            // In the tutorial, support heroes are raised to level 25 and the main hero to level 35
            // with evolution 3 before LoadHero reads their stats.
            if (isTutorial)
            {
                listSupportHero = CastleManager.GetInstance().GetListSupportHeroTutorial();
                foreach (var item in listSupportHero.Keys)
                {
                    listSupportHero[item].level = 25;
                }

                var mainHero = GameDataManager.GetInstance().GetMainHero();
                mainHero.level = 35;
                mainHero.evolutionLevel = 3;
                GameDataManager.GetInstance().playerData._mainHeroData.SetHeroModel(mainHero);
                _mainHeroData = GameDataManager.GetInstance().playerData._mainHeroData;
                supportBlood = 0;

                // LoadHero starts last because it reads listSupportHero, _mainHeroData and
                // _castleLevel, which are set above.
                StartCoroutine(LoadHero());
            }
            else
            {

                var mainHero = GameDataManager.GetInstance().GetMainHero();
                GameDataManager.GetInstance().playerData._mainHeroData.SetHeroModel(mainHero);
                listSupportHero = CastleManager.GetInstance().GetListSupportHero();
                _mainHeroData = GameDataManager.GetInstance().playerData._mainHeroData;
                supportBlood = 0;
                StartCoroutine(LoadHero());
            }
        }

        void Update()
        {
            // Regeneration pauses whenever the game is not in Play status, and counterTime does
            // not advance either.
            if (GamePlayController.GetInstance().gameStatus != GameStatus.Play)
                return;

            counterTime += Time.deltaTime;

            // Resetting to 0 instead of subtracting 1 drops the leftover fraction of a frame, so
            // ticks come at least a second apart.
            if (counterTime >= 1)
            {
                counterTime = 0;
                // Example: regain 5, regainBuff 10 and _additionRegenHP 2 add 17 per tick, and the
                // total is then capped at maxCastleBlood.
                curBlood += _castleLevel.regain + regainBuff + _additionRegenHP;
                if (curBlood > maxCastleBlood) curBlood = maxCastleBlood;
                lblBlood.text = "" + Mathf.Round(curBlood);
                imgHeath.fillAmount = curBlood / blood;
            }

        }

        public float GetCurCastleBlood()
        {
            return curBlood;
        }

        /// <summary>
        /// Reassigns _castleLevel from the castle's current level, replacing the last-entry choice
        /// made for the tutorial. The result is main hero blood plus castle blood and leaves out
        /// the allies' blood that LoadHero adds.
        /// </summary>
        public float GetCastleBlood()
        {
            _castleLevel = curCastleModel.listLevelUp[curCastleModel.level - 1];
            return _mainHeroData.GetHeroBlood() + _castleLevel.blood;
        }

        /// <summary>
        /// True while health is below its starting maximum, that is, while regeneration still has
        /// room.
        /// </summary>
        public bool IsCastleHPDown()
        {
            return curBlood < maxCastleBlood;
        }

        IEnumerator LoadHero()
        {
            yield return new WaitForSeconds(0.2f);

            // Each occupied slot is enabled and given its hero, and that hero's blood is truncated
            // to int and added to supportBlood; empty slots are hidden.
            if (listSupportHero.ContainsKey(1))
            {
                leftHero1.gameObject.SetActive(true);
                leftHero1.SetAlliesHero(listSupportHero[1]);
                supportBlood += (int)leftHero1.GetHeroDataModel().blood;
            }
            else
                leftHero1.gameObject.SetActive(false);

            if (listSupportHero.ContainsKey(2))
            {
                rightHero1.gameObject.SetActive(true);
                rightHero1.SetAlliesHero(listSupportHero[2]);
                supportBlood += (int)rightHero1.GetHeroDataModel().blood;
            }
            else
                rightHero1.gameObject.SetActive(false);

            if (listSupportHero.ContainsKey(3))
            {
                leftHero2.gameObject.SetActive(true);
                leftHero2.SetAlliesHero(listSupportHero[3]);
                supportBlood += (int)leftHero2.GetHeroDataModel().blood;
            }
            else
                leftHero2.gameObject.SetActive(false);

            if (listSupportHero.ContainsKey(4))
            {
                rightHero2.gameObject.SetActive(true);
                rightHero2.SetAlliesHero(listSupportHero[4]);
                supportBlood += (int)rightHero2.GetHeroDataModel().blood;
            }
            else
                rightHero2.gameObject.SetActive(false);

            this.mainHero.SetMainHero(GameDataManager.GetInstance().GetMainHero());

            blood = this._mainHeroData.GetHeroBlood();
            // Starting health is main hero blood plus castle level blood plus all allies' blood,
            // for example 1000 + 500 + 300 = 1800. blood is then overwritten with that total, so
            // the bar begins full at fillAmount 1.
            curBlood = this._mainHeroData.GetHeroBlood() + this._castleLevel.blood + supportBlood;
            blood = curBlood;
            maxCastleBlood = curBlood;
            // Armor combines the main hero's armor with the castle level's armor; both EnemyAttack
            // overloads read it, and it stays fixed for the battle.
            castleArmor = _mainHeroData.GetHeroArmor() + this._castleLevel.armor;

            this.lblBlood.text = "" + curBlood;
            this.imgHeath.fillAmount = curBlood / blood;

        }

        /// <summary>
        /// Applies one enemy bullet: its raw damage, its stun and any damage-over-time it carries.
        /// </summary>
        public void EnemyAttack(ThornBullet _enemyBullet)
        {
            if (_imortalMode)
                return;

            float _damage = 0f;

            _damage = _enemyBullet.damage;

            // Tăng sát thương lên nếu có bufe từ trận
            _damage += _enemyBullet.damage * EnemyBulf.GetInstance().damageBulf / 100f;

            // Giảm sát thương nếu lính có armor... 
            _damage /= (1f + 0.005f * (castleArmor + armorBulf));

            // Example: damage 100 with damageBulf 20 becomes 120; castleArmor 150 plus armorBulf
            // 50 gives a divisor of 1 + 0.005 × 200 = 2, so 60 is taken off.
            curBlood -= _damage;

            // Play sound attack castle
            SoundManager.GetInstance().PlaySoundCastleAttack();

            // In the tutorial, a hit never leaves health below 100, so hits there never reach the
            // game-over branch.
            if (curBlood < 100f && isTutorial)
                curBlood = 100f;

            // The loss is raised only once and only from Play status; in every case, health is
            // clamped to zero just below.
            if (curBlood < 0 && !isGameOver && GamePlayController.GetInstance().gameStatus == GameStatus.Play)
            {
                curBlood = 0;

                GamePlayController.GetInstance().gameStatus = GameStatus.GameOver;
                GamePopupInGameController.GetInstance().ShowPopupLose();
                isGameOver = true;
            }
            if (curBlood < 0)
                curBlood = 0;

            lblBlood.text = "" + Mathf.Round(curBlood);
            imgHeath.fillAmount = curBlood / blood;

            if (_enemyBullet.stun > 0)
                this.StunAllHero(_enemyBullet.stun);

            // Damage over time starts only when both its per-second damage and its duration are
            // positive; each call starts its own coroutine, so several can run at once.
            if (_enemyBullet.dpsDamage > 0 && _enemyBullet.dpsTime > 0)
            {
                CastleDPSDamage(_enemyBullet.dpsDamage, _enemyBullet.dpsTime);
            }

            // Shake the game
            ProCamera2DShake.Instance.Shake("CastleTakeHitPreset");
            // The overlay first snaps to the default color with a zero-length tween, then fades to
            // the hit color and back; after that it is hidden and the flag is cleared.
            if (!_isCastleBlinking)
            {
                _isCastleBlinking = true;

                if (!_imgCastleTakeDmg.enabled)
                    _imgCastleTakeDmg.enabled = true;

                _imgCastleTakeDmg.DOColor(GamePlayController.GetInstance()._colorSettings._castleTakeDmgDefaultColor, 0f);
                _imgCastleTakeDmg.DOColor(GamePlayController.GetInstance()._colorSettings._castleTakeDmgHitColor, _timeCastleToHitColor).SetEase(_easeCastleToHit).OnComplete(() =>
                {
                    _imgCastleTakeDmg.DOColor(GamePlayController.GetInstance()._colorSettings._castleTakeDmgDefaultColor, _timeCastleToDefaultColor).SetEase(_easeCastleToDefault).OnComplete(() =>
                    {
                        _imgCastleTakeDmg.enabled = false;
                        _isCastleBlinking = false;
                    });
                });
            }
        }

        /// <summary>
        /// Uses the same formula as the bullet overload on a plain damage value, with no damage
        /// over time. Here the blink starts before the loss check, and a loss also hides the
        /// overlay through ResetWarningImage.
        /// </summary>
        public void EnemyAttack(float damage, float stun = 0f)
        {
            if (_imortalMode)
                return;

            // Tăng sát thương lên nếu có bufe từ trận
            damage += damage * EnemyBulf.GetInstance().damageBulf / 100f;

            // Giảm sát thương nếu lính có armor... 
            damage /= (1f + 0.005f * (castleArmor + armorBulf));
            curBlood -= damage;

            SoundManager.GetInstance().PlaySoundCastleAttack();

            if (curBlood < 100f && isTutorial)
                curBlood = 100f;

            // Shake the game
            ProCamera2DShake.Instance.Shake("CastleTakeHitPreset");
            if (!_isCastleBlinking)
            {
                _isCastleBlinking = true;

                if (!_imgCastleTakeDmg.enabled)
                    _imgCastleTakeDmg.enabled = true;

                _imgCastleTakeDmg.DOColor(GamePlayController.GetInstance()._colorSettings._castleTakeDmgDefaultColor, 0f);
                _imgCastleTakeDmg.DOColor(GamePlayController.GetInstance()._colorSettings._castleTakeDmgHitColor, _timeCastleToHitColor).SetEase(_easeCastleToHit).OnComplete(() =>
                {
                    _imgCastleTakeDmg.DOColor(GamePlayController.GetInstance()._colorSettings._castleTakeDmgDefaultColor, _timeCastleToDefaultColor).SetEase(_easeCastleToDefault).OnComplete(() =>
                    {
                        _imgCastleTakeDmg.enabled = false;
                        _isCastleBlinking = false;
                    });
                });
            }

            if (curBlood < 0 && !isGameOver && GamePlayController.GetInstance().gameStatus == GameStatus.Play)
            {
                curBlood = 0;
                this.ResetWarningImage();

                GamePlayController.GetInstance().gameStatus = GameStatus.GameOver;
                GamePopupInGameController.GetInstance().ShowPopupLose();
                isGameOver = true;
            }
            if (curBlood < 0)
                curBlood = 0;

            lblBlood.text = "" + Mathf.Round(curBlood);
            imgHeath.fillAmount = curBlood / blood;

            if (stun > 0)
                this.StunAllHero(stun);
        }

        /// <summary>
        /// Hides the hit overlay and snaps it to the default color; _isCastleBlinking is left
        /// unchanged, so only the final callback of a running blink tween clears it.
        /// </summary>
        public void ResetWarningImage()
        {
            _imgCastleTakeDmg.enabled = false;
            _imgCastleTakeDmg.DOColor(GamePlayController.GetInstance()._colorSettings._castleTakeDmgDefaultColor, 0f);
        }

        public void SetBuffForAllies(SkillModel skill)
        {
        }

        /// <summary>
        /// Builds the regain buff from a flat part and a part scaled by the hero's damage, and
        /// builds the armor buff; each grows with every skill level above 1.
        /// </summary>
        public void UsedSkillSupport(SkillModel skill, HeroDataModel heroData)
        {
            var _regainBuff = 0f;
            if (skill.regainBulf > 0)
            {
                _regainBuff += skill.regainBulf + (skill.level - 1) * skill.lvUpRegainBulf;
            }
            if (skill.regainBulfPercent > 0)
            {
                // Example: regainBulfPercent 10, lvUpRegainBulfPecent 2 and skill level 3 give 14
                // percent; with hero damage 500, that adds 70 regain per tick.
                _regainBuff += (skill.regainBulfPercent + (skill.level - 1) * skill.lvUpRegainBulfPecent) * heroData.damage / 100f;
            }

            var _armorBuff = skill.armorBulf + (skill.level - 1) * skill.lvUpArmorBulf;

            // The new values replace the current buffs rather than stacking. The previous timer is
            // stopped so it cannot zero the buffs early, and the new timer runs for
            // heroData.duration seconds.
            if (_regainBuff > 0 || _armorBuff > 0)
            {
                armorBulf = _armorBuff;
                regainBuff = _regainBuff;

                if (skillBulfEnumerator != null)
                    StopCoroutine(skillBulfEnumerator);
                skillBulfEnumerator = UsedSkillBulf(heroData);
                StartCoroutine(skillBulfEnumerator);
            }
        }

        /// <summary>
        /// Overwrites rather than adds; Update adds the value to every regen tick until
        /// RemoveAdditionRegenHP sets it back to 0.
        /// </summary>
        public void IncreaseAdditionRegenHP(float value)
        {
            _additionRegenHP = value;
        }

        public void RemoveAdditionRegenHP()
        {
            _additionRegenHP = 0;
        }

        private float _additionRegenHP = 0;
        public void TiedUpHero(float time)
        {
            mainHero.TiedUpHero(time);
        }

        IEnumerator UsedSkillBulf(HeroDataModel _skillBulf)
        {
            yield return new WaitForSeconds(_skillBulf.duration);
            this.regainBuff = 0f;
            this.armorBulf = 0f;
        }

        /// <summary>
        /// Besides the main hero, only slots that hold a hero in listSupportHero are stunned.
        /// </summary>
        public void StunAllHero(float time)
        {
            mainHero.StunHero(time);
            if (listSupportHero.ContainsKey(1))
                leftHero1.StunHero(time);
            if (listSupportHero.ContainsKey(2))
                rightHero1.StunHero(time);
            if (listSupportHero.ContainsKey(3))
                leftHero2.StunHero(time);
            if (listSupportHero.ContainsKey(4))
                rightHero2.StunHero(time);
        }

        void CastleDPSDamage(float damage, float time)
        {
            StartCoroutine(DPSDamage(damage, time));
        }

        /// <summary>
        /// Each pass waits one second, then, while playing, subtracts the raw damage with no buff
        /// or armor applied and counts time down. Time 3 therefore gives four ticks (3, 2, 1, 0).
        /// Outside Play status the wait repeats without using up the duration.
        /// </summary>
        IEnumerator DPSDamage(float damage, float time)
        {
            while (time >= 0)
            {
                yield return new WaitForSeconds(1f);
                if (!isGameOver && GamePlayController.GetInstance().gameStatus == GameStatus.Play)
                {
                    curBlood -= damage;
                    time--;
                }

                if (curBlood < 0)
                {
                    curBlood = 0;
                    // Stops the loop once health reaches zero; a tick that empties the castle loses
                    // the game, as a hit does.
                    time = -1f;
                    if (!isGameOver && GamePlayController.GetInstance().gameStatus == GameStatus.Play)
                    {
                        GamePlayController.GetInstance().gameStatus = GameStatus.GameOver;
                        GamePopupInGameController.GetInstance().ShowPopupLose();
                        isGameOver = true;
                    }
                }
                lblBlood.text = "" + Mathf.Round(curBlood);
                imgHeath.fillAmount = curBlood / blood;
            }
        }
    }
}
