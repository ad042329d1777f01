/*
 * Hosts the main hero during a battle. SetMainHero creates the hero prefab for a character id,
 * gives it the bullet pool and binds three skill buttons to its first three skills. Skill events
 * from SkillIngameController are passed to the hero controller; Start subscribes to them and
 * OnDestroy unsubscribes. Attack picks a plain attack or an auto-cast skill on each call, using
 * counterTimeNextSkill as a cooldown that Update counts down in scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using solrezo.Character;
using Solrezo.DK.Hero;
using solrezo.gun;
using PathologicalGames;
using UnityEngine;

namespace solrezo.hero
{
    public class MainHeroIngame : MonoBehaviour
    {
        [SerializeField] private GunController _gunController;
        [SerializeField] private SkillIngameController _skillIngamecontroller;
        private GameObject mainHero;
        private MainHeroIngameController _mainHeroController;
        [SerializeField] private SkillHeroInGameUI _skill1UI;
        [SerializeField] private SkillHeroInGameUI _skill2UI;
        [SerializeField] private SkillHeroInGameUI _skill3UI;
        /// <summary>
        /// SetMainHero overwrites this from PlayerPrefs, and OnChangeAuto flips it and saves it.
        /// </summary>
        [SerializeField] private bool _autoSkill =  true;

        [SerializeField] private SpawnPool _spawnPoolBullet;
        // Start is called before the first frame update
        void Start()
        {
            _skillIngamecontroller.UsedSkill1 += OneUsedSkill1;
            _skillIngamecontroller.UsedSkill2 += OneUsedSkill2;
            _skillIngamecontroller.UsedSkill3 += OneUsedSkill3;
        }

        /// <summary>
        /// The first auto skill can wait up to 10 seconds of game time; after any auto cast the
        /// wait is 5 seconds.
        /// </summary>
        private float counterTimeNextSkill = 10;
        void Update()
        {
            counterTimeNextSkill -= Time.deltaTime;
        }

        public void SetMainHero(CharacterModel _hero)
        {
            _autoSkill = PlayerPrefs.GetInt("AutoSkill", 1) == 1;
            mainHero = Instantiate(DataManager.PrefabsInGame.GetInstance().GetMainHero(_hero.charID));
            mainHero.SetActive(true);
            mainHero.transform.SetParent(gameObject.transform);
            mainHero.transform.localScale = new Vector3(1, 1, 1);
            // Placed at this object's world position after parenting, with unit local scale.
            mainHero.transform.position = transform.position;
            _mainHeroController = mainHero.GetComponent<MainHeroIngameController>();
            _mainHeroController.SetMainHero(_hero);
            _mainHeroController._spawnPoolBullet = _spawnPoolBullet;
            // The character needs at least three entries in skillList.
            _skill1UI.SetSkillData(_hero.skillList[0], _hero);
            _skill2UI.SetSkillData(_hero.skillList[1], _hero);
            _skill3UI.SetSkillData(_hero.skillList[2], _hero);
        }

        /// <summary>
        /// Runs the action after a delay in scaled time; being a coroutine, it stops if this object
        /// is disabled or destroyed.
        /// </summary>
        private void PlayCoroutine(float delayTime, System.Action action)
        {
            StartCoroutine(PlayCoroutine2(delayTime, action));
        }

        private IEnumerator PlayCoroutine2(float delayTime, System.Action action)
        {
            yield return new WaitForSeconds(delayTime);
            action.Invoke();
        }


        public void UsedSkillBulf(HeroDataModel _skillBulfData)
        {
            // Does nothing before SetMainHero. TiedUpHero and StunHero below have no such check,
            // so they need SetMainHero to have run first.
            if (_mainHeroController != null)
            {
                _mainHeroController.UsedSkillBulf(_skillBulfData);
            }
        }

        public void TiedUpHero(float time)
        {
            _mainHeroController.TiedUpHero(time);
        }

        public void StunHero(float time)
        {
            _mainHeroController.StunHero(time);
        }

        public void Attack(Vector2 direction, GameObject enemy)
        {
            // Holding the play area or an active skill blocks both skills and basic attacks for
            // this call.
            if (InGameAreaClick.GetInstance().isHoldDown || _mainHeroController.GetUsingSkilState())
            {
                return;
            }
            if (!_autoSkill)
            {
                _mainHeroController.Attack(direction, enemy);
                return;
            }

            if (counterTimeNextSkill > 0)
            {
                _mainHeroController.Attack(direction, enemy);
                return;
            }

            // Skills are tried in order 1, 2, 3, and the first that returns true ends the chain.
            // Example: skill 1 fails and skill 2 succeeds, so skill 3 and the basic attack are
            // skipped and the cooldown becomes 5.
            bool res = _skill1UI.AutoUsedSkill(enemy);
            if (!res)
            {
                res = _skill2UI.AutoUsedSkill(enemy);
            }
            else
            {
                counterTimeNextSkill = 5;
            }

            if (!res)
            {
                res = _skill3UI.AutoUsedSkill(enemy);
            }
            else
            {
                counterTimeNextSkill = 5;
            }
            if (!res)
            {
                // If every skill fails, the basic attack fires and the cooldown stays at or below
                // zero, so the next call tries the skills again.
                _mainHeroController.Attack(direction, enemy);
            }
            else
            {
                counterTimeNextSkill = 5;
            }
        }

        private void OneUsedSkill1(Vector2 direction)
        {
            _mainHeroController.UsedSkill1(direction);
        }

        private void OneUsedSkill2()
        {
            _mainHeroController.UsedSkill2();
        }

        private void OneUsedSkill3(Vector2 direction)
        {
            _mainHeroController.UsedSkill3(direction);
        }

        private void OnDestroy()
        {
            _skillIngamecontroller.UsedSkill1 -= OneUsedSkill1;
            _skillIngamecontroller.UsedSkill2 -= OneUsedSkill2;
            _skillIngamecontroller.UsedSkill3 -= OneUsedSkill3;
        }

        public void OnChangeAuto()
        {
            _autoSkill = !_autoSkill;
            // The choice is saved at once, so SetMainHero in later battles reads it back.
            PlayerPrefs.SetInt("AutoSkill", _autoSkill? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
