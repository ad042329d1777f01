using System.Collections;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.Base
{
    /// <summary>
    /// Floating damage number from the "IngameItems" pool: shows the value (crits bigger and in the
    /// crit colour), rises for a moment, then goes back to the pool.
    /// </summary>
    public class TextDamage : MonoBehaviour
    {
        [SerializeField] private Text _lblDamage;
        [SerializeField] private Color _normalColor = Color.white;
        [SerializeField] private Color _critColor = Color.yellow;
        [SerializeField] private float _showTime = 0.8f;
        [SerializeField] private float _riseSpeed = 1f;

        public void Show(int damage, bool isCrit)
        {
            Show(damage.ToString(), isCrit);
        }

        public void Show(string content, bool isCrit)
        {
            _lblDamage.text = content;
            _lblDamage.color = isCrit ? _critColor : _normalColor;
            transform.localScale = Vector3.one * (isCrit ? 1.5f : 1f);
            StopAllCoroutines();
            StartCoroutine(Rise());
        }

        IEnumerator Rise()
        {
            float time = 0;
            while (time < _showTime)
            {
                time += Time.deltaTime;
                transform.position += Vector3.up * _riseSpeed * Time.deltaTime;
                yield return null;
            }
            GetComponentInParent<SpawnPool>().Despawn(transform);
        }
    }
}
