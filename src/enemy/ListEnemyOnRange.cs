using System.Collections.Generic;
using solrezo.BaseController;
using solrezo.hero;
using UnityEngine;

namespace solrezo.enemy
{
    /// <summary>
    /// The heroes' attack area (a trigger collider on this object). It keeps the living enemies
    /// inside it and, each frame of play, makes the main hero and every ally attack the enemy
    /// nearest to each; nothing attacks while the AutoAttack setting is off, and the main hero
    /// skips its attacks while the play area is held.
    /// </summary>
    public class ListEnemyOnRange : MonoBehaviour
    {
        private readonly List<Enemy> _enemies = new List<Enemy>();
        private MainHeroIngame _mainHero;

        void Start()
        {
            _mainHero = FindObjectOfType<MainHeroIngame>();
        }

        public void OnTriggerEnter2D(Collider2D other)
        {
            var enemy = other.GetComponent<Enemy>();
            if (enemy != null && !_enemies.Contains(enemy))
            {
                _enemies.Add(enemy);
            }
        }

        public void OnTriggerExit2D(Collider2D other)
        {
            var enemy = other.GetComponent<Enemy>();
            if (enemy != null)
            {
                _enemies.Remove(enemy);
            }
        }

        /// <summary>
        /// Living enemy in the area nearest to the given point, or null.
        /// </summary>
        public Enemy GetNearestEnemy(Vector2 from)
        {
            _enemies.RemoveAll(e => e == null || !e.gameObject.activeInHierarchy || e.enemyStatus == Enemy.EnemyStatus.Die);
            Enemy nearest = null;
            float best = float.MaxValue;
            foreach (var enemy in _enemies)
            {
                float distance = Vector2.Distance(from, enemy.transform.position);
                if (distance < best)
                {
                    best = distance;
                    nearest = enemy;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The auto-attack toggle's event: saves the AutoAttack setting that Update reads.
        /// </summary>
        public void OnChangeAutoAttack(bool isOn)
        {
            PlayerPrefs.SetInt("AutoAttack", isOn ? 1 : 0);
        }

        void Update()
        {
            var game = GamePlayController.GetInstance();
            if (game == null || game.gameStatus != GameStatus.Play || PlayerPrefs.GetInt("AutoAttack", 1) != 1)
            {
                return;
            }
            var target = GetNearestEnemy(_mainHero.transform.position);
            if (target == null)
            {
                return;
            }
            _mainHero.Attack(target.transform.position - _mainHero.transform.position, target.gameObject);
            foreach (var ally in FindObjectsOfType<AlliesHeroIngame>())
            {
                if (ally.heroController != null)
                {
                    var allyTarget = GetNearestEnemy(ally.transform.position);
                    ally.Attack(allyTarget.transform.position - ally.transform.position, allyTarget);
                }
            }
        }
    }
}
