using solrezo.DataManager;
using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.UI.Ingame
{
    /// <summary>
    /// Level progress: the share of the level's wave enemies spawned so far, and the current wave.
    /// </summary>
    public class WaveProgressBar : MonoBehaviour
    {
        [SerializeField] private Image _imgFill;
        [SerializeField] private Text _lblWave;
        private int _totalEnemy;
        private int _totalWave;

        /// <summary>
        /// Reads the current level of the wave manager and empties the bar.
        /// </summary>
        public void SetUp()
        {
            var level = EnemyWaveManager.Instance.GetCurrentLevel();
            _totalWave = level.listWaveLevel.Count;
            _totalEnemy = 0;
            foreach (var wave in level.listWaveLevel)
            {
                _totalEnemy += wave.listEnemy.Count;
            }
            _imgFill.fillAmount = 0;
            _lblWave.text = string.Format("Wave {0}/{1}", 0, _totalWave);
        }

        public void UpdateProgress(int spawnedCount, bool isNewWave, int newWaveIndex)
        {
            _imgFill.fillAmount = _totalEnemy > 0 ? (float)spawnedCount / _totalEnemy : 1f;
            if (isNewWave)
            {
                _lblWave.text = string.Format("Wave {0}/{1}", newWaveIndex, _totalWave);
            }
        }
    }
}
