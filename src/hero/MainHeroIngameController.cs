/*
 * Runs the main hero in battle. SetMainHero must be called first: it builds the HeroDataModel from
 * the CharacterModel and sets the shot interval that Attack checks. Attack and CastSkill share the
 * animation helper and the delayed-action coroutine, and both fire through Shoot, which takes a
 * BulletPlayerNormal from the bullet pool. Buffs change the same HeroDataModel that normal shots
 * use, so the shot interval is worked out again on each change. Stun and tie-up both set the
 * TiedUp status, which Update clears once the end time has passed.
 */
using System.Collections;
using PathologicalGames;
using solrezo.BaseController;
using solrezo.bullet;
using solrezo.Character;
using solrezo.ResourceObject;
using Spine.Unity;
using UnityEngine;

namespace solrezo.hero
{
    /// <summary>
    /// The main hero in battle (on its prefab). It shoots pooled bullets at its attack rate, casts
    /// its three skills by their SkillModel type (damage: a piercing shot; buff: hero, allies and
    /// castle; heal: the castle), can be stunned or tied up, and carries one timed stat buff at a
    /// time.
    /// </summary>
    public class MainHeroIngameController : MonoBehaviour
    {
        [SerializeField] private SkeletonAnimation skeletonAnimation;
        public AnimationReferenceAsset idle, attack, skill;
        [SerializeField] private GameObject bulletPrefab;
        [SerializeField] private Transform bulletStartPos;
        [SerializeField] private GameObject stunObj;
        [SerializeField] private float _skillTime = 0.5f;
        public SpawnPool _spawnPoolBullet;

        private MainHeroStatus _curHeroStatus = MainHeroStatus.Normal;
        private readonly HeroData _heroData = new HeroData();
        /// <summary>
        /// Filled from _heroData in SetMainHero. Normal shots read this model, and buffs change it.
        /// </summary>
        private readonly HeroDataModel _heroDataModel = new HeroDataModel();
        private CharacterModel _curHero;
        /// <summary>
        /// Stays at 1 s until SetMainHero sets it from the attack rate.
        /// </summary>
        private float shootInterval = 1f;
        private float lastShootTime;
        /// <summary>
        /// The Time.time at which the longest running stun or tie-up ends.
        /// </summary>
        private float _statusEnd;
        private bool _usingSkill;
        private IEnumerator _skillBulfEnumerator;
        private HeroDataModel _skillBulfData;

        public void SetMainHero(CharacterModel hero)
        {
            _curHero = hero;
            _heroData.SetHeroModel(hero);
            _heroDataModel.GetHeroData(_heroData);
            // For example, an atkRate of 2 gives 0.5 s between shots.
            shootInterval = 1f / _heroDataModel.atkRate;
            // Setting the last shot one interval in the past lets the first Attack fire at once.
            lastShootTime = -shootInterval;
        }

        public bool GetUsingSkilState()
        {
            return _usingSkill;
        }

        void Update()
        {
            if (_curHeroStatus == MainHeroStatus.TiedUp && Time.time >= _statusEnd)
            {
                _curHeroStatus = MainHeroStatus.Normal;
                stunObj.SetActive(false);
            }
        }

        /// <summary>
        /// At most one shot per 1/atkRate seconds; the bullet leaves two thirds into the swing,
        /// aimed at the enemy's position then.
        /// </summary>
        public void Attack(Vector2 direction, GameObject enemy)
        {
            // The cooldown check counts from when the last shot started, not from when its bullet
            // left.
            if (_curHeroStatus == MainHeroStatus.TiedUp || _usingSkill || Time.time - lastShootTime < shootInterval)
            {
                return;
            }
            lastShootTime = Time.time;
            // Worked example: with an interval of 0.5 s and a 0.6 s clip, PlayAnimation speeds the
            // clip up and returns 0.5. The bullet then leaves after about 0.33 s, and idle starts
            // after about 0.45 s.
            float duration = PlayAnimation(attack, shootInterval);
            PlayCoroutine(duration / 1.5f, () =>
            {
                // If the enemy object has been deactivated by the time the bullet leaves, the
                // direction given at the start is used instead.
                Vector2 aim = enemy.activeInHierarchy ? (Vector2)(enemy.transform.position - bulletStartPos.position) : direction;
                Shoot(aim, _heroDataModel, false);
            });
            PlayCoroutine(duration / 1.1f, PlayIdle);
        }

        public void UsedSkill1(Vector2 direction)
        {
            CastSkill(1, direction);
        }

        public void UsedSkill2()
        {
            CastSkill(2, Vector2.up);
        }

        public void UsedSkill3(Vector2 direction)
        {
            CastSkill(3, direction);
        }

        /// <summary>
        /// The hero's stats for a skill hit: damage raised by the skill's percent, the skill's
        /// crit, range, slow, stun, knock-back and duration.
        /// </summary>
        public HeroDataModel GetSkillDataModel(int slot)
        {
            // Slots are numbered from 1, so slot 1 reads skillList[0].
            var skillModel = _curHero.skillList[slot - 1];
            var model = new HeroDataModel();
            // Starts from the hero's current stats, including any running buff, before the skill's
            // values change or replace them.
            model.AdditionFromOther(_heroDataModel);
            // For example, damage 100 with a skill damage of 50 becomes 150.
            model.damage *= 1f + skillModel.GetSkillDamage() / 100f;
            model.critRate += skillModel.GetSkillCrit();
            model.atkRange = skillModel.GetSkillRange();
            model.slow = skillModel.GetSkillSlow();
            model.stun = skillModel.GetSkillStun();
            model.fallBack = skillModel.GetSkillRepel();
            model.duration = skillModel.GetSkillDuration();
            return model;
        }

        /// <summary>
        /// Hero 1's third skill is the area skill, whose damage SkillBulfUI deals.
        /// </summary>
        private void CastSkill(int slot, Vector2 direction)
        {
            var skillModel = _curHero.skillList[slot - 1];
            // While this is set, Attack does nothing. It is cleared when the skill clip's time has
            // passed.
            _usingSkill = true;
            PlayCoroutine(PlayAnimation(skill, _skillTime), () =>
            {
                _usingSkill = false;
                PlayIdle();
            });
            var game = GamePlayController.GetInstance();
            switch (skillModel.skillTypes)
            {
                case SkillType.Damage:
                    if (slot != 3 || _curHero.charID != 1)
                    {
                        // The pierce flag makes BulletPlayerNormal pass through and hit every
                        // enemy on its line as a skill hit, which ignores armor.
                        Shoot(direction, GetSkillDataModel(slot), true);
                    }
                    break;
                case SkillType.Buff:
                    // The buff's damage is a percent of the current damage: damage 200 with a
                    // damage buff of 25 gives 50. The same buff object goes to the hero and to
                    // every ally.
                    var buff = new HeroDataModel
                    {
                        damage = _heroDataModel.damage * skillModel.GetSkillDamageBulf() / 100f,
                        atkRate = skillModel.GetSkillRateBulf(),
                        duration = skillModel.GetSkillDuration()
                    };
                    UsedSkillBulf(buff);
                    foreach (var ally in FindObjectsOfType<AlliesHeroIngame>())
                    {
                        ally.UsedSkillBulf(buff);
                    }
                    CastleIngameController.GetInstance().UsedSkillSupport(skillModel, GetSkillDataModel(slot));
                    game.MainHeroTakeBuff(transform, skillModel);
                    break;
                case SkillType.Heal:
                    CastleIngameController.GetInstance().UsedSkillSupport(skillModel, GetSkillDataModel(slot));
                    game.MainHeroTakeBuff(transform, skillModel);
                    break;
            }
        }

        private void Shoot(Vector2 direction, HeroDataModel model, bool pierce)
        {
            // ResetFromPool clears pierce, so pierce has to be set after the reset.
            var bullet = _spawnPoolBullet.Spawn(bulletPrefab, bulletStartPos.position, Quaternion.identity).GetComponent<BulletPlayerNormal>();
            bullet.ResetFromPool();
            bullet.pierce = pierce;
            bullet.Fire(direction, model);
            SoundManager.GetInstance().PlaySoundShoot(_curHero, transform);
        }

        /// <summary>
        /// A new buff replaces the running one; the shot interval follows the buffed attack rate.
        /// </summary>
        public void UsedSkillBulf(HeroDataModel buff)
        {
            if (_skillBulfEnumerator != null)
            {
                // Stopping the running coroutine skips its own removal step, so the old buff is
                // taken off here, using the data kept in _skillBulfData. Without this, the old
                // buff would never be removed.
                StopCoroutine(_skillBulfEnumerator);
                _heroDataModel.ReduceFromOther(_skillBulfData);
            }
            _skillBulfData = buff;
            _skillBulfEnumerator = SkillBulf(buff);
            StartCoroutine(_skillBulfEnumerator);
        }

        IEnumerator SkillBulf(HeroDataModel buff)
        {
            _heroDataModel.AdditionFromOther(buff);
            // The interval follows the buffed attack rate while the buff lasts and goes back once
            // it ends.
            shootInterval = 1f / _heroDataModel.atkRate;
            yield return new WaitForSeconds(buff.duration);
            _heroDataModel.ReduceFromOther(buff);
            shootInterval = 1f / _heroDataModel.atkRate;
            // Null means no buff is running, so the next UsedSkillBulf has nothing to remove.
            _skillBulfEnumerator = null;
        }

        public void TiedUpHero(float time)
        {
            HoldFor(time);
        }

        public void StunHero(float time)
        {
            HoldFor(time);
            // Only a stun shows stunObj. Update hides it when any hold ends.
            stunObj.SetActive(true);
        }

        /// <summary>
        /// No attacks until the longest running stun or tie-up has ended.
        /// </summary>
        private void HoldFor(float time)
        {
            _curHeroStatus = MainHeroStatus.TiedUp;
            // Max keeps the longer hold. For example, a 3 s stun at t=10 followed by a 1 s tie-up
            // at t=11 ends at 13.
            _statusEnd = Mathf.Max(_statusEnd, Time.time + time);
        }

        /// <summary>
        /// Plays the clip so that it fits in the given time; returns the time it takes.
        /// </summary>
        private float PlayAnimation(AnimationReferenceAsset clip, float fitTime)
        {
            if (clip == null)
            {
                return fitTime;
            }
            float duration = clip.Animation.Duration;
            skeletonAnimation.loop = false;
            // A clip longer than fitTime is sped up so it ends at fitTime/1.1. For example, 0.6 /
            // (0.5 / 1.1) gives a time scale of 1.32. A shorter clip plays at normal speed.
            skeletonAnimation.timeScale = fitTime > duration ? 1f : duration / (fitTime / 1.1f);
            skeletonAnimation.AnimationName = clip.Animation.name;
            // The smaller of the clip length and fitTime, which is what callers use to time their
            // delayed actions.
            return Mathf.Min(duration, fitTime);
        }

        private void PlayIdle()
        {
            skeletonAnimation.loop = true;
            skeletonAnimation.timeScale = 1f;
            if (idle != null)
            {
                skeletonAnimation.AnimationName = idle.Animation.name;
            }
        }

        private void PlayCoroutine(float delayTime, System.Action action)
        {
            StartCoroutine(PlayCoroutine2(delayTime, action));
        }

        /// <summary>
        /// Unity stops this coroutine if the object is deactivated, and then the action does not
        /// run.
        /// </summary>
        static IEnumerator PlayCoroutine2(float delayTime, System.Action action)
        {
            yield return new WaitForSeconds(delayTime);
            action();
        }
    }
}
