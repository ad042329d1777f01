/*
 * Drives a support hero in battle: it builds the hero's stats from a CharacterModel, fires pooled
 * bullets at an enemy on a cooldown while matching its Spine attack animation to that cooldown,
 * and applies timed buffs and stuns. SetAlliesHero must run first, because it fills the stats,
 * sets shootInterval from the attack rate and fetches the Bullet pool that AttachNormal spawns
 * from. Buffs and stuns run as coroutines that change the shared stats and status flag, and
 * shootInterval is recomputed whenever the attack rate changes.
 */
using System.Collections;
using System.Collections.Generic;
using Solrezo.DK.UI;
using solrezo.bullet;
using solrezo.Character;
using solrezo.enemy;
using Spine.Unity;
using UnityEngine;

namespace solrezo.BaseController
{
    public class SupportHeroInGameController : MonoBehaviour
    {
        [SerializeField]
        protected SkeletonAnimation skeletonAnimation;
        [SerializeField]
        protected MainHeroStatus _curHeroStatus = MainHeroStatus.Normal;
        [SerializeField]
        protected GameObject bulletPrefab;
        [SerializeField]
        private Transform _transform;
        [SerializeField]
        protected Transform bulletStartPos;
        [SerializeField]
        private GameObject stunObj;
        protected float lastShootTime;
        protected float currentTime;
        public float shootInterval = 1f;
        public AnimationReferenceAsset idle, attack, skill;
        /// <summary>
        /// Bullets and timing read their stats from this object, and buffs add to and subtract from
        /// this same object.
        /// </summary>
        protected HeroDataModel _heroDataModel = new HeroDataModel();
        HeroData _heroData = new HeroData();

        public HeroDataModel GetHeroDataModel()
        {
            return _heroDataModel;
        }

        public Transform GetBulletStartPos() => bulletStartPos;
        public CharacterModel curHero;
        public void SetAlliesHero(CharacterModel hero)
        {
            this.curHero = hero;
            _heroData.SetAlliesHeroModel(hero);
            _heroDataModel.GetHeroData(_heroData);
            // Attack rate is shots per second, so a rate of 2 gives 0.5 s between shots. A rate of
            // zero gives an infinite interval under float division, so the hero never fires.
            shootInterval = 1f / _heroDataModel.atkRate;

            _spawnPoolBullet = PathologicalGames.PoolManager.Pools["Bullet"];
        }

        public virtual void AttachNormal(Enemy enemy)
        {
            if (_curHeroStatus == MainHeroStatus.TiedUp)
            {
                return;
            }

            currentTime = Time.time;
            // Calls that arrive within shootInterval of the last shot are ignored, so calling this
            // more often than the interval has no effect.
            if (currentTime - lastShootTime < shootInterval)
            {
                return;
            }

            lastShootTime = currentTime;

            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = attack.Animation.name;

            float _clipDuration = attack.Animation.duration;
            float _attackDuration = 0f;
            // A clip that fits inside the interval plays at normal speed; otherwise it is sped up
            // to finish in about 91% of the interval. For example, a 1 s clip with a 0.5 s
            // interval gives a timeScale of 1 / (0.5 / 1.1) = 2.2.
            if (shootInterval > _clipDuration)
            {
                _attackDuration = _clipDuration;
                skeletonAnimation.timeScale = 1f;
            }
            else
            {
                skeletonAnimation.timeScale = _clipDuration / (shootInterval / 1.1f);
                _attackDuration = shootInterval;
            }

            // The bullet leaves at two thirds of the attack time, and the hero returns to idle at
            // about 91% of it. The enemy's position is read when the bullet spawns, not when the
            // attack starts.
            PlayCoroutine(_attackDuration / 1.5f, () =>
            {
                var bullet = _spawnPoolBullet.Spawn(bulletPrefab, bulletStartPos.position, Quaternion.identity).gameObject.GetComponent<BulletPlayerNormal>();
                bullet.ResetFromPool();
                bullet.SetDirection(enemy.transform.position - bulletStartPos.position);
                bullet.SetHeroDataModel(_heroDataModel);
                SoundManager.GetInstance().PlaySoundAtPoint(soundShoot, transform, 0.2f);
            });

            PlayCoroutine(_attackDuration / 1.1f, () =>
            {
                skeletonAnimation.loop = true;
                skeletonAnimation.AnimationName = "Idle";
                skeletonAnimation.timeScale = 1f;
            });
        }

        protected void PlayCoroutine(float delayTime, System.Action action)
        {
            StartCoroutine(PlayCoroutine2(delayTime, action));
        }

        /// <summary>
        /// Although static, it runs on this component through StartCoroutine, so it stops if the
        /// object is deactivated or destroyed.
        /// </summary>
        static IEnumerator PlayCoroutine2(float delayTime, System.Action action)
        {
            yield return new WaitForSeconds(delayTime);
            action();
        }

        IEnumerator skillBulfEnumerator;
        HeroDataModel _skillBulfData = new HeroDataModel();
        bool isUsedBulfSkill;
        /// <summary>
        /// A new buff replaces any running one: the old coroutine is stopped and, if the old buff
        /// is still applied, its stats are removed first, so buffs never stack.
        /// </summary>
        public void UsedSkillBulf(HeroDataModel skillBulf)
        {
            if (skillBulfEnumerator != null)
            {
                StopCoroutine(skillBulfEnumerator);
            }

            if (isUsedBulfSkill && _skillBulfData != null)
            {
                _heroDataModel.ReduceFromOther(_skillBulfData);
            }

            _skillBulfData = skillBulf;
            skillBulfEnumerator = UsedSkillBuflEnumerator(_skillBulfData);
            StartCoroutine(skillBulfEnumerator);
        }

        private IEnumerator UsedSkillBuflEnumerator(HeroDataModel _skillBulf)
        {
            _heroDataModel.AdditionFromOther(_skillBulf);
            isUsedBulfSkill = true;
            shootInterval = 1f / _heroDataModel.atkRate;

            yield return new WaitForSeconds(_skillBulf.duration);
            // Removes the _skillBulfData field, which is the same object as the parameter as long
            // as no newer buff has replaced it.
            _heroDataModel.ReduceFromOther(_skillBulfData);
            isUsedBulfSkill = false;
            shootInterval = 1f / _heroDataModel.atkRate;
        }


        /// <summary>
        /// A stun blocks AttachNormal until EndStun resets the status. Overlapping stuns each start
        /// their own timer, so the first one to finish ends the stun.
        /// </summary>
        public void StunHero(float time)
        {
            _curHeroStatus = MainHeroStatus.TiedUp;
            stunObj.SetActive(true);
            StartCoroutine(EndStun(time));
        }

        IEnumerator EndStun(float time)
        {
            yield return new WaitForSeconds(time);
            _curHeroStatus = MainHeroStatus.Normal;
            stunObj.SetActive(false);
        }


        protected PathologicalGames.SpawnPool _spawnPoolBullet;
        [SerializeField]
        protected string soundShoot;
    }
}
