/*
 * Ent ally that attacks by throwing a rock. AttachNormal overrides the base attack: it skips dead
 * or inactive targets and skips while the hero is tied up or still cooling down. Otherwise it
 * plays the attack animation, scaled so it fits inside the shot interval, spawns a rock from the
 * pool partway through, and returns to Idle near the end.
 */
using Solrezo.DK.Hero;
using solrezo.enemy;
using UnityEngine;

namespace solrezo.BaseController
{
    public class EntHeroController : SupportHeroInGameController
    {
        public override void AttachNormal(Enemy enemy)
        {
            // An inactive target or one whose status is Die is skipped, so no shot or cooldown is
            // used on it.
            if (!enemy.gameObject.activeSelf || enemy.enemyStatus == Enemy.EnemyStatus.Die)
                return;

            if (_curHeroStatus == MainHeroStatus.TiedUp)
            {
                return;
            }
            currentTime = Time.time;

            // if in cool down time, skip attack
            if (currentTime - lastShootTime < shootInterval) { return; }

            // The cooldown restarts only when an attack actually begins.
            lastShootTime = currentTime;

            skeletonAnimation.loop = false;
            //set attack animation
            skeletonAnimation.AnimationName = attack.Animation.name;

            //Calculate Attack time duration
            float attackDuration = attack.Animation.duration;
            float timeAttack;

            // When the interval is longer than the animation, the animation plays at normal speed.
            // Otherwise it is sped up to end slightly before the next shot: duration 1.0 with
            // interval 0.55 gives a timeScale of 1.0/(0.55/1.1) = 2 and a timeAttack of 0.55.
            if (shootInterval > attackDuration)
            {
                timeAttack = attackDuration;
                skeletonAnimation.timeScale = 1.0f;
            }
            else
            {
                skeletonAnimation.timeScale = attackDuration / (shootInterval / 1.1f);
                timeAttack = shootInterval;
            }
            // With timeAttack 0.55 the rock is spawned after about 0.37 s, before the Idle reset
            // that follows at 0.5 s.
            PlayCoroutine(timeAttack / 1.5f, delegate {
                //get bullet
                var bullet = _spawnPoolBullet.Spawn(bulletPrefab, bulletStartPos.position, Quaternion.identity).gameObject;
                // The pooled rock is forced to scale 2 each time, whatever scale it had when it
                // was pooled.
                bullet.transform.localScale = new Vector3(2,2,2);
                //fire bullet
                bullet.GetComponent<EntRockByDirection>().Fire(enemy.transform.position - bulletStartPos.position, _heroDataModel);
                SoundManager.GetInstance().PlaySoundAtPoint(soundShoot, transform, 0.2f);
            });

            // Restores looping Idle at normal speed so the sped-up attack speed does not carry
            // into the idle animation.
            PlayCoroutine(timeAttack / 1.1f, delegate {
                skeletonAnimation.loop = true;
                skeletonAnimation.AnimationName = "Idle";
                skeletonAnimation.timeScale = 1f;
            });
        }    
    }

}
