/*
 * Support hero that heals the castle instead of shooting while the castle's HP is down. Every
 * frame, Update checks the castle, adds half the hero's damage as extra castle regeneration while
 * HP is down, and removes that extra once when HP recovers. AttachNormal repeats the base attack
 * with the same cooldown and animation timing, but skips it while the mage is healing.
 */
using solrezo.bullet;
using solrezo.enemy;
using UnityEngine;

namespace solrezo.BaseController
{
    public class WhiteMageHero : SupportHeroInGameController
    {
        /// <summary>
        /// _isRestoredCastleRegen starts true, so no removal is sent before any regeneration was
        /// added. _isCastleHPDown is refreshed only in Update.
        /// </summary>
        bool _isCastleHPDown, _isRestoredCastleRegen = true;
        void Update()
        {
            _isCastleHPDown = CastleIngameController.GetInstance().IsCastleHPDown();
            if (_isCastleHPDown)
            {
                // Called on every frame while HP is down, passing damage / 2, so damage 30 passes
                // 15.
                CastleIngameController.GetInstance().IncreaseAdditionRegenHP(_heroDataModel.damage/2f);
                _isRestoredCastleRegen = false;
            }
            else
            {
                // This flag makes the removal run once per recovery rather than on every frame.
                if (!_isRestoredCastleRegen)
                {
                    CastleIngameController.GetInstance().RemoveAdditionRegenHP();
                    _isRestoredCastleRegen = true;
                }
            }
        }
        

        public override void AttachNormal(Enemy enemy)
        {
            // Uses the flag set by the latest Update, so the mage does not attack while healing.
            if (_isCastleHPDown)
            {
                return;
            }
            
            if (_curHeroStatus == MainHeroStatus.TiedUp)
            {
                return;
            }
            currentTime = Time.time;
            if (currentTime - lastShootTime < shootInterval)
            {
                return;
            }

            lastShootTime = currentTime;

            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = attack.Animation.name;

            float _clipDuration = attack.Animation.duration;
            float _attackDuration = 0f;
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

            PlayCoroutine(_attackDuration / 1.5f, () =>
            {
                var bullet = _spawnPoolBullet.Spawn(bulletPrefab, bulletStartPos.position, Quaternion.identity).gameObject.GetComponent<BulletPlayerNormal>();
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
    }
}
