using PathologicalGames;
using solrezo;
using solrezo.DataManager;
using UnityEngine;

namespace Solrezo.UI.Ingame
{
    /// <summary>
    /// Coin dropped by a dead enemy: flies to the coin counter, then adds its value to the level's
    /// money (EnemyWaveManager.CollectMoney) and goes back to its pool.
    /// </summary>
    public class EnemyCoin : MonoBehaviour
    {
        [SerializeField] private float _flyTime = 0.6f;

        public void SetData(int coins, Vector3 flyTarget)
        {
            SoundManager.GetInstance().PlaySound(SoundManager.CoinInGame);
            LeanTween.move(gameObject, flyTarget, _flyTime).setOnComplete(() =>
            {
                EnemyWaveManager.Instance.CollectMoney(coins);
                GetComponentInParent<SpawnPool>().Despawn(transform);
            });
        }
    }
}
