using solrezo.bullet;
using solrezo.enemy;
using UnityEngine;

namespace Solrezo.DK.Hero
{
    /// <summary>
    /// Fireball of the fire mage ally: explodes on the first enemy it touches and hits every living
    /// enemy within the splash radius of that point.
    /// </summary>
    public class FireMageBallByDirection : DirectionBullet
    {
        [SerializeField] private float _splashRadius = 1.5f;

        protected override void HitEnemy(Enemy enemy)
        {
            Vector2 center = transform.position;
            foreach (var other in FindObjectsOfType<Enemy>())
            {
                if (other.enemyStatus != Enemy.EnemyStatus.Die && other.gameObject.activeInHierarchy && Vector2.Distance(center, other.transform.position) <= _splashRadius)
                {
                    other.AttachByHero(_heroDataModel, false);
                }
            }
            Despawn();
        }
    }
}
