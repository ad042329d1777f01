using System;
using System.Collections;
using solrezo.BaseController;
using solrezo.Character;
using solrezo.model;
using Spine.Unity;
using UnityEngine;

namespace solrezo.enemy
{
    /// <summary>
    /// Base of every enemy. It walks to the castle (MoveObject), attacks it on the "Castle" trigger
    /// at its attack rate, takes hero hits (crit, armor, shield, slow, stun, knock-back) and dies at
    /// 0 HP, raising OnEnemyDieing.
    /// </summary>
    public class Enemy : MonoBehaviour
    {
        public enum EnemyStatus
        {
            Idle,
            Moving,
            Attack,
            Die
        }

        public EnemyStatus enemyStatus = EnemyStatus.Idle;
        public EnemyModel _curEnemy;

        public event Action<Enemy> OneEnemySpawning;
        public event Action<Enemy> OnEnemyDieing;
        public event Action<Enemy> OneEnemyAttacking;

        [SerializeField] protected SkeletonAnimation skeletonAnimation;
        [SerializeField] protected AnimationReferenceAsset move, attack, idle;
        [SerializeField] protected float defaultSpeed = 1f;
        [SerializeField] protected ParticleSystem footDust;
        [SerializeField] protected GameObject stunObj;
        [SerializeField] protected float slowTime = 2f;

        protected MoveObject _moveObj;
        protected GamePlayController _gamePlayController;
        protected float blood;
        protected bool isStun;
        protected float shield;
        protected Transform[] bossPositions;
        private float _stunEnd;
        private IEnumerator _attackCastle;

        protected virtual void Awake()
        {
            _moveObj = GetComponent<MoveObject>();
            if (_moveObj == null)
            {
                _moveObj = gameObject.AddComponent<MoveObject>();
            }
        }

        protected virtual void Update()
        {
            if (isStun && Time.time >= _stunEnd)
            {
                isStun = false;
                stunObj.SetActive(false);
            }
        }

        public Collider2D GetCollider()
        {
            return GetComponent<Collider2D>();
        }

        public void SetBossPos(Transform[] pos)
        {
            bossPositions = pos;
        }

        /// <summary>
        /// Resets a pooled enemy from its model (HP, no shield or stun, collider on) and starts it
        /// walking.
        /// </summary>
        public virtual void SetEnemy(EnemyModel model)
        {
            _curEnemy = model;
            _gamePlayController = GamePlayController.GetInstance();
            blood = model.blood;
            shield = 0;
            isStun = false;
            stunObj.SetActive(false);
            GetCollider().enabled = true;
            if (_attackCastle != null)
            {
                StopCoroutine(_attackCastle);
                _attackCastle = null;
            }
            _moveObj.SetMoveSpeed(model.speed, 0);
            EnemyMove();
            OneEnemySpawning?.Invoke(this);
        }

        /// <summary>
        /// Same as SetEnemy(model); an hp of 0 or more replaces the model's HP.
        /// </summary>
        public void SetEnemy(EnemyModel model, int hp)
        {
            SetEnemy(model);
            if (hp >= 0)
            {
                blood = hp;
            }
        }

        public virtual void OnBecameVisible()
        {
            SoundManager.GetInstance().PlaySoundEnemyMove(transform);
        }

        public virtual void EnemyMove()
        {
            enemyStatus = EnemyStatus.Moving;
            _moveObj.isMove = true;
            _moveObj.enabled = true;
            if (skeletonAnimation != null && move != null)
            {
                skeletonAnimation.loop = true;
                skeletonAnimation.AnimationName = move.Animation.name;
                skeletonAnimation.timeScale = _curEnemy.speed > defaultSpeed ? _curEnemy.speed / defaultSpeed : 1f;
            }
        }

        /// <summary>
        /// Reaching the castle stops the walk and starts the attack loop.
        /// </summary>
        public virtual void OnTriggerEnter2D(Collider2D other)
        {
            if (enemyStatus == EnemyStatus.Die || !other.CompareTag("Castle"))
            {
                return;
            }
            enemyStatus = EnemyStatus.Attack;
            _moveObj.SetMoveSpeed(0, 0);
            _moveObj.isMove = false;
            if (_attackCastle != null)
            {
                StopCoroutine(_attackCastle);
            }
            _attackCastle = AttackCastle();
            StartCoroutine(_attackCastle);
        }

        /// <summary>
        /// One hit each 1/atkRate seconds (1 s when atkRate is 0) while the game plays and the enemy
        /// is not stunned.
        /// </summary>
        IEnumerator AttackCastle()
        {
            while (enemyStatus != EnemyStatus.Die)
            {
                if (!isStun && _gamePlayController.gameStatus == GameStatus.Play)
                {
                    if (skeletonAnimation != null && attack != null)
                    {
                        skeletonAnimation.loop = false;
                        skeletonAnimation.AnimationName = attack.Animation.name;
                    }
                    OneEnemyAttacking?.Invoke(this);
                    CastleIngameController.GetInstance().EnemyAttack(_curEnemy.damage, _curEnemy.stun);
                }
                yield return new WaitForSeconds(_curEnemy.atkRate > 0 ? 1f / _curEnemy.atkRate : 1f);
            }
        }

        /// <summary>
        /// A hit from a hero. Damage crits with critRate % chance for +crit %, is cut by the enemy's
        /// armor (1 + 0.005 * armor, as for the castle; skill hits ignore armor) and by the shield.
        /// A living enemy is then stunned, or slowed by slow % for slowTime seconds, and knocked back
        /// by fallBack while walking.
        /// </summary>
        public void AttachByHero(HeroDataModel heroData, bool isSkill)
        {
            if (enemyStatus == EnemyStatus.Die)
            {
                return;
            }
            float damage = heroData.damage;
            bool isCrit = UnityEngine.Random.Range(0f, 100f) < heroData.critRate;
            if (isCrit)
            {
                damage *= 1f + heroData.crit / 100f;
            }
            if (!isSkill)
            {
                damage /= 1f + 0.005f * _curEnemy.armor;
            }
            damage *= 1f - shield;
            blood -= damage;
            _gamePlayController.ShowTextDamage(Mathf.RoundToInt(damage), isCrit, transform.position);
            if (blood <= 0)
            {
                Die();
                return;
            }
            if (heroData.stun > 0)
            {
                Stun(heroData.stun);
            }
            else if (heroData.slow > 0 && enemyStatus == EnemyStatus.Moving)
            {
                _moveObj.SetMoveSpeed(_curEnemy.speed * Mathf.Clamp01(1f - heroData.slow / 100f), slowTime);
            }
            if (heroData.fallBack > 0 && enemyStatus == EnemyStatus.Moving)
            {
                transform.position += Vector3.up * heroData.fallBack;
            }
        }

        protected void Stun(float time)
        {
            isStun = true;
            _stunEnd = Mathf.Max(_stunEnd, Time.time + time);
            stunObj.SetActive(true);
            if (enemyStatus == EnemyStatus.Moving)
            {
                _moveObj.SetMoveSpeed(0, _stunEnd - Time.time);
            }
        }

        protected virtual void Die()
        {
            blood = 0;
            enemyStatus = EnemyStatus.Die;
            StopAllCoroutines();
            _attackCastle = null;
            _moveObj.isMove = false;
            _moveObj.SetMoveSpeed(0, 0);
            GetCollider().enabled = false;
            isStun = false;
            stunObj.SetActive(false);
            if (skeletonAnimation != null)
            {
                skeletonAnimation.loop = false;
                skeletonAnimation.AnimationName = "Die";
            }
            SoundManager.GetInstance().PlaySoundEnemyDie(_curEnemy.charID, transform);
            OnEnemyDieing?.Invoke(this);
        }
    }
}
