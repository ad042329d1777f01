/*
 * Plays one chain lightning strike. Init works out the whole chain at once: it hits each target,
 * then asks NextTarget for the next one, passing the shared struck list so no enemy is picked
 * twice. The Hide coroutine then returns the effect to its SpawnPool after the show time.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using solrezo.Character;
using solrezo.enemy;
using UnityEngine;

namespace solrezo.VFX
{
    /// <summary>
    /// Chain lightning of the Giant Guardian ally: strikes the target, then jumps to the nearest
    /// living enemy not yet struck within the jump range, up to the given number of strikes.
    /// </summary>
    public class GiantGuardianLighting : MonoBehaviour
    {
        [SerializeField] private float _showTime = 0.3f;

        public void Init(Vector3 origin, HeroDataModel heroData, Enemy target, int count, float jumpRange)
        {
            transform.position = origin;
            var struck = new List<Enemy>();
            var current = target;
            // The chain stops after count strikes or when no target is found. A dead or inactive
            // starting target still uses up a strike and becomes the search point, but it is not
            // hit. With count 3 and only one other living enemy within jumpRange, the chain hits
            // two enemies.
            while (current != null && struck.Count < count)
            {
                struck.Add(current);
                if (current.enemyStatus != Enemy.EnemyStatus.Die && current.gameObject.activeInHierarchy)
                {
                    current.AttachByHero(heroData, false);
                }
                current = NextTarget(current.transform.position, struck, jumpRange);
            }
            StartCoroutine(Hide());
        }

        private static Enemy NextTarget(Vector2 from, List<Enemy> struck, float jumpRange)
        {
            Enemy next = null;
            // Starting best at jumpRange rejects any enemy farther away. Because the check is <=,
            // an enemy at an equal distance found later replaces the earlier one.
            float best = jumpRange;
            foreach (var enemy in FindObjectsOfType<Enemy>())
            {
                float distance = Vector2.Distance(from, enemy.transform.position);
                if (enemy.enemyStatus != Enemy.EnemyStatus.Die && enemy.gameObject.activeInHierarchy && !struck.Contains(enemy) && distance <= best)
                {
                    best = distance;
                    next = enemy;
                }
            }
            return next;
        }

        IEnumerator Hide()
        {
            yield return new WaitForSeconds(_showTime);
            GetComponentInParent<SpawnPool>().Despawn(transform);
        }
    }
}
