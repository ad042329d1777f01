using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.UI.Ingame
{
    /// <summary>
    /// Banner in the middle of the battle: shows the stage and its description at the start, then
    /// "Wave n/N" as each wave comes, each for a few seconds.
    /// </summary>
    public class PanelWaveStep : MonoBehaviour
    {
        [SerializeField] private GameObject _panel;
        [SerializeField] private Text _lblTitle;
        [SerializeField] private Text _lblDescription;
        [SerializeField] private float _showTime = 2f;

        public void ShowStage(int levelId, string description)
        {
            Show("Stage " + levelId, description);
        }

        public void ShowWave(int waveNo, int waveCount)
        {
            Show(string.Format("Wave {0}/{1}", waveNo, waveCount), "");
        }

        private void Show(string title, string description)
        {
            _lblTitle.text = title;
            _lblDescription.text = description;
            _panel.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(Hide());
        }

        IEnumerator Hide()
        {
            yield return new WaitForSeconds(_showTime);
            _panel.SetActive(false);
        }
    }
}
