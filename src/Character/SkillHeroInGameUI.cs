/*
 * Drives one in-battle skill button, chosen by skillID 1 to 3. SetSkillData uses the hero's
 * evolution and level to decide whether the skill is locked, passive or active, and sets the icon,
 * borders and auto-cast effect to match. Active skills fire from a tap through UsedSkill or from
 * AutoUsedSkill; both hand the action to SkillIngameController and start a cooldown coroutine that
 * drains imgBgFill. readyToUsed and isUsedSkill together gate every use, and each cooldown clears
 * isUsedSkill when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using solrezo.BaseController;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.Character
{
    public class SkillHeroInGameUI : MonoBehaviour
    {
        [SerializeField] private Image imgSkill;
        [SerializeField] private Text lblLevel;
        [SerializeField] private Image imgBgFill;
        [SerializeField] private Image _imgActiveBorder;
        [SerializeField] private Image _imgPassiveBorder;
        [SerializeField] private Material _matNotLearn;
        [SerializeField] private GameObject _autoCaseEffect;
        /// <summary>
        /// Set true only for an unlocked active skill; passive skills are never usable by tap or by
        /// auto use.
        /// </summary>
        private bool readyToUsed;
        /// <summary>
        /// True while a cooldown runs or while a use waits for its cooldown to start; it blocks
        /// further uses.
        /// </summary>
        private bool isUsedSkill;
        [SerializeField] private SkillIngameController _skillInGameController;
        private SkillModel curSkill;
        private CharacterModel curHero;
        public int skillID;

        private bool _isPassive;

        /// <summary>
        /// Removes the handler that SetSkillData adds when this button's skillID is 1.
        /// </summary>
        void OnDestroy()
        {
            if (skillID == 1)
            {
                _skillInGameController.UsedSkill1 -= OneUsedSkill1;
            }
        }

        /// <summary>
        /// Each call for skill 1 adds OneUsedSkill1 to UsedSkill1, so a skill-1 cooldown starts
        /// whenever the controller raises that event.
        /// </summary>
        public void SetSkillData(SkillModel skill, CharacterModel hero)
        {
            if (skillID == 1)
            {
                _skillInGameController.UsedSkill1 += OneUsedSkill1;
            }

            curSkill = skill;
            curHero = hero;
            // A null skill leaves the button unchanged apart from the event subscription.
            if (curSkill == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(curSkill.spritePath))
            {
                var _sprite = MPHelper.LoadSkillImage(curSkill.spritePath);
                if (_sprite)
                {
                    imgSkill.sprite = _sprite;
                }
            }

            _isPassive = skill.Kind == SkillKind.Passive;

            lblLevel.text = "lv " + curSkill.level;
            // A skill locked by evolution or by hero level gets the not-learned material and a
            // border matching its kind, then returns before readyToUsed is set.
            if (hero.evolutionLevel < curSkill.characterEvolution)
            {
                _imgActiveBorder.enabled = !_isPassive;
                _imgPassiveBorder.enabled = _isPassive;
                imgSkill.material = _matNotLearn;
                _imgActiveBorder.material = _matNotLearn;
                _autoCaseEffect.SetActive(false);
                return;
            }

            if (hero.level < curSkill.characterLevel)
            {
                _imgActiveBorder.enabled = !_isPassive;
                _imgPassiveBorder.enabled = _isPassive;
                imgSkill.material = _matNotLearn;
                _imgActiveBorder.material = _matNotLearn;
                _autoCaseEffect.SetActive(false);
                return;
            }

            // Passive skills show the auto-cast effect and stay unusable by tap or by auto use.
            if (_isPassive)
            {
                _imgActiveBorder.enabled = false;
                _imgPassiveBorder.enabled = true;
                imgSkill.material = null;
                _imgActiveBorder.material = null;
                readyToUsed = false;
                _autoCaseEffect.SetActive(true);
                return;
            }

            _autoCaseEffect.SetActive(false);
            _imgActiveBorder.enabled = true;
            _imgPassiveBorder.enabled = false;
            imgSkill.material = null;
            _imgActiveBorder.material = null;
            // An active skill begins with a fixed 5-second cooldown, so it cannot fire the moment
            // the battle starts.
            readyToUsed = true;
            isUsedSkill = true;
            StartCoroutine(CounterMandSkillStart());
        }

        public bool AutoUsedSkill(GameObject enemy)
        {
            // Returns false without acting unless the skill is active, ready and not cooling down;
            // true means the controller was told to cast.
            if (!readyToUsed || isUsedSkill || _isPassive)
            {
                return false;
            }

            switch (skillID)
            {
                case 1:
                    _skillInGameController.AutoUsedSkill1(enemy);
                    isUsedSkill = true;
                    StartCoroutine(CounterMandSkill());
                    return true;
                case 2:
                    _skillInGameController.AutoUsedSkill2(enemy);
                    isUsedSkill = true;
                    StartCoroutine(CounterMandSkill());
                    return true;
                case 3:
                    _skillInGameController.AutoUsedSkill3(enemy, curHero, this);
                    isUsedSkill = true;
                    // For hero charID 2 no cooldown starts here, so isUsedSkill stays true until
                    // CoundownSkill or ResetCooldown is called.
                    if (curHero.charID != 2) //Shaman trừ trường hợp
                    {
                        StartCoroutine(CounterMandSkill());
                    }

                    return true;
                default:
                    Debug.LogError("out of skill index");
                    return false;
            }
        }

        /// <summary>
        /// The skillID parameter, not the field of the same name, picks the case; the field only
        /// decides the UsedSkill1 subscription.
        /// </summary>
        public void UsedSkill(int skillID)
        {
            if (!readyToUsed || isUsedSkill || _isPassive)
            {
                return;
            }

            switch (skillID)
            {
                case 1:
                    // For hero charID 2, skill 1 casts at once. Other heroes slow time to 0.2 and
                    // enter line aiming, and their cooldown starts from the UsedSkill1 event
                    // through OneUsedSkill1.
                    if (curHero.charID == 2)
                    {
                        _skillInGameController.UseSkill1Action();
                        isUsedSkill = true;
                        StartCoroutine(CounterMandSkill());
                    }

                    else
                    {
                        GamePlayController.GetInstance().SetTimeScale(0.2f);
                        _skillInGameController.UsedLineSkill();
                    }

                    break;
                case 2:
                    _skillInGameController.UseSkill2Action();
                    isUsedSkill = true;
                    StartCoroutine(CounterMandSkill());
                    break;
                case 3:
                    // For hero charID 1, skill 3 slows time and starts AOE aiming with this button
                    // passed along; no cooldown starts here.
                    if (curHero.charID == 1)
                    {
                        GamePlayController.GetInstance().SetTimeScale(0.2f);
                        _skillInGameController.UsedSkillAoe(curHero, this);
                    }
                    else
                    {
                        _skillInGameController.UseSkill3Action();
                        isUsedSkill = true;
                        StartCoroutine(CounterMandSkill());
                    }

                    break;
                default:
                    Debug.LogError("out of skill index");
                    break;
            }
        }

        public void CoundownSkill()
        {
            isUsedSkill = true;
            StartCoroutine(CounterMandSkill());
        }

        /// <summary>
        /// StopAllCoroutines ends any running countdown, including the start one, before the fill
        /// and the flag are cleared.
        /// </summary>
        public void ResetCooldown()
        {
            StopAllCoroutines();
            imgBgFill.fillAmount = 0;
            isUsedSkill = false;
        }

        /// <summary>
        /// Drains the fill from 1 toward 0 in 0.1-second steps over 5 seconds, about 50 ticks, then
        /// allows use.
        /// </summary>
        IEnumerator CounterMandSkillStart()
        {
            var counterTime = 5f;
            var cooldown = counterTime;
            imgBgFill.fillAmount = 1;
            while (counterTime > 0)
            {
                imgBgFill.fillAmount = counterTime / cooldown;
                counterTime -= 0.1f;
                yield return new WaitForSeconds(.1f);
            }

            imgBgFill.fillAmount = 0;
            isUsedSkill = false;
        }

        IEnumerator CounterMandSkill()
        {
            // The cooldown shrinks with skill level: coolDown 10 and lvUpCoolDown 0.5 at level 5
            // give 10 - 4 * 0.5 = 8 seconds. A negative result becomes 0.2, while exactly 0 skips
            // the loop and frees the skill at once.
            var counterTime = curSkill.coolDown - (curSkill.level - 1) * curSkill.lvUpCoolDown;
            if (counterTime < 0)
            {
                counterTime = 0.2f;
            }

            var cooldown = counterTime;
            imgBgFill.fillAmount = 1;
            while (counterTime > 0)
            {
                imgBgFill.fillAmount = counterTime / cooldown;
                counterTime -= 0.1f;
                yield return new WaitForSeconds(.1f);
            }

            imgBgFill.fillAmount = 0;
            isUsedSkill = false;
        }

        /// <summary>
        /// Handler for the controller's UsedSkill1 event; the direction is ignored and only the
        /// cooldown starts.
        /// </summary>
        private void OneUsedSkill1(Vector2 direction)
        {
            isUsedSkill = true;
            StartCoroutine(CounterMandSkill());
        }
    }
}
