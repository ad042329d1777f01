/*
 * Makes a support hero fire a fireball-style projectile at an enemy at a fixed pace. AttachNormal
 * gives up on an inactive or dead enemy or a tied-up hero and enforces shootInterval through
 * lastShootTime. It then plays the attack clip, speeding it up if needed, and schedules two
 * delayed callbacks: one spawns the bullet and one returns the skeleton to a looping Idle.
 */
using DG.Tweening;
using Solrezo.DK.Hero;
using solrezo.enemy;
using solrezo.VFX;
using PathologicalGames;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace solrezo.BaseController
{
    public class FireSupportHeroController : SupportHeroInGameController
    {
        public override void AttachNormal(Enemy enemy)
        {
            //attack
            if (!enemy.gameObject.activeSelf || enemy.enemyStatus == Enemy.EnemyStatus.Die)
            {
                Debug.Log("enemy is Dead!! "+ enemy.gameObject.name, enemy);
                return;
            }
            if(_curHeroStatus == MainHeroStatus.TiedUp) return;
            currentTime = Time.time;
            // lastShootTime moves only when a shot goes through, so rejected calls never push the
            // next shot later.
            if (currentTime - lastShootTime < shootInterval) return;
            lastShootTime = currentTime;
            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = attack.Animation.name;
            float aniDuration = attack.Animation.duration;
            float delayNewAni=0;
            // Example: with shootInterval 0.5 and a 1.0 s clip, timeScale = 1.0 / (0.5 / 1.1) =
            // 2.2 and delay is 0.5. The bullet then spawns at about 0.333 s and Idle resumes at
            // about 0.455 s. With shootInterval 2 the clip plays at normal speed and delay is 1.0.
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
            
            // Dividing by 1.5 puts the spawn before the Idle reset (delay / 1.1), so the
            // projectile leaves while the attack pose is still showing.
            PlayCoroutine(delayNewAni / 1.5f, () =>
            {
                var bullet = (_spawnPoolBullet.Spawn(bulletPrefab, bulletStartPos.position, Quaternion.identity)).gameObject
                    .GetComponent<FireMageBallByDirection>();
                bullet.ResetFromPool();
                // The direction runs from the muzzle to where the enemy is when the callback runs,
                // not where it stood when the attack began.
                bullet.Fire(enemy.transform.position - bulletStartPos.position, _heroDataModel);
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
