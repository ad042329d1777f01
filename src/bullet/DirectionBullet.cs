using PathologicalGames;
using solrezo.Character;
using solrezo.enemy;
using UnityEngine;

namespace solrezo.bullet
{
    /// <summary>
    /// Pooled hero projectile flying in a straight line. Its trigger hits the first living Enemy it
    /// touches (AttachByHero with the shooter's stats); it goes back to the pool that spawned it on
    /// a hit or when its life time runs out.
    /// </summary>
    public class DirectionBullet : MonoBehaviour
    {
        public float speed = 8f;
        public float lifeTime = 3f;
        protected Vector2 _direction = Vector2.up;
        protected HeroDataModel _heroDataModel;
        private float _timeLeft;
        private bool _isDespawned;

        protected virtual void OnEnable()
        {
            ResetFromPool();
        }

        public virtual void ResetFromPool()
        {
            _timeLeft = lifeTime;
            _isDespawned = false;
        }

        public void SetDirection(Vector2 direction)
        {
            _direction = direction.normalized;
        }

        public void SetHeroDataModel(HeroDataModel heroDataModel)
        {
            _heroDataModel = heroDataModel;
        }

        public void Fire(Vector2 direction, HeroDataModel heroDataModel)
        {
            SetDirection(direction);
            SetHeroDataModel(heroDataModel);
        }

        protected virtual void Update()
        {
            transform.position += (Vector3)(_direction * speed * Time.deltaTime);
            _timeLeft -= Time.deltaTime;
            if (_timeLeft <= 0)
            {
                Despawn();
            }
        }

        protected void Despawn()
        {
            if (_isDespawned)
            {
                return;
            }
            _isDespawned = true;
            GetComponentInParent<SpawnPool>().Despawn(transform);
        }

        public virtual void OnTriggerEnter2D(Collider2D other)
        {
            var enemy = other.GetComponent<Enemy>();
            if (_isDespawned || enemy == null || enemy.enemyStatus == Enemy.EnemyStatus.Die)
            {
                return;
            }
            HitEnemy(enemy);
        }

        protected virtual void HitEnemy(Enemy enemy)
        {
            enemy.AttachByHero(_heroDataModel, false);
            Despawn();
        }
    }
}
