using solrezo.BaseController;
using UnityEngine;

namespace solrezo.gun
{
    /// <summary>
    /// The main hero's aim: turns this object toward the nearest enemy in the attack area.
    /// </summary>
    public class GunController : MonoBehaviour
    {
        void Update()
        {
            var game = GamePlayController.GetInstance();
            if (game == null)
            {
                return;
            }
            var target = game.EnemyOnRange.GetNearestEnemy(transform.position);
            if (target == null)
            {
                return;
            }
            Vector2 direction = target.transform.position - transform.position;
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f);
        }
    }
}
