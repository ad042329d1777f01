using solrezo.BaseController;
using UnityEngine;

namespace solrezo.bullet
{
    /// <summary>
    /// Enemy projectile: on the "Castle" trigger it hits the castle with its damage, stun and damage
    /// over time (CastleIngameController.EnemyAttack), then goes back to its pool. The damage over
    /// time is the prefab's; the stun is set per shot, so a spawn clears it.
    /// </summary>
    public class ThornBullet : DirectionBullet
    {
        public float damage;
        public float stun;
        public float dpsDamage;
        public float dpsTime;

        public override void ResetFromPool()
        {
            base.ResetFromPool();
            stun = 0;
        }

        public override void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.CompareTag("Castle"))
            {
                return;
            }
            CastleIngameController.GetInstance().EnemyAttack(this);
            Despawn();
        }
    }
}
