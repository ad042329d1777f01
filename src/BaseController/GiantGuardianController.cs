/*
 * Gives a support hero whose normal attack launches a GiantGuardianLighting object at an enemy.
 * AttachNormal uses the same pacing as the other ranged supports: a tied-up check, a shootInterval
 * gate, a speed-scaled attack clip, then a delayed spawn and a later reset to Idle.
 */
using DG.Tweening;
using Solrezo.Base;
using Solrezo.DK.Hero;
using solrezo.enemy;
using solrezo.VFX;
using PathologicalGames;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace solrezo.BaseController
{
    public class GiantGuardianController : SupportHeroInGameController
    {
        public override void AttachNormal(Enemy enemy)
        {
            //attack
            if(_curHeroStatus == MainHeroStatus.TiedUp) return;
            currentTime = Time.time;
            if (currentTime - lastShootTime < shootInterval) return;
            lastShootTime = currentTime;
            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = attack.Animation.name;
            float aniDuration = attack.Animation.duration;
            float delayNewAni = 0;
            // When the interval is shorter than the clip, the clip is sped up. For example,
            // interval 0.4 with a 0.8 s clip gives timeScale 2.2, and the spawn happens at about
            // 0.267 s.
            if (shootInterval > aniDuration)
            {
                delayNewAni = aniDuration;
                skeletonAnimation.timeScale = 1.0f;
            }
            else
            {
                skeletonAnimation.timeScale = aniDuration / (shootInterval / 1.1f);
                delayNewAni = shootInterval;
            }
            
            PlayCoroutine(delayNewAni / 1.5f, () =>
            {
                var bullet = (_spawnPoolBullet.Spawn(bulletPrefab, bulletStartPos.position, Quaternion.identity)).gameObject
                    .GetComponent<GiantGuardianLighting>();
                // Unlike the spawn point, the start position here is the hero's own position, and
                // the enemy object itself is passed along.
                bullet.Init(this.transform.position, _heroDataModel, enemy, 4, 100f);
                SoundManager.GetInstance().PlaySoundAtPoint(soundShoot, this.transform, 0.2f);
            });

              
            PlayCoroutine(delayNewAni / 1.1f, () =>
            {
                skeletonAnimation.loop = true;
                skeletonAnimation.AnimationName = "Idle";
                skeletonAnimation.timeScale = 1.0f;
            });
        }
    }
}
