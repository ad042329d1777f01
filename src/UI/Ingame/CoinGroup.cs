using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.UI.Ingame
{
    /// <summary>
    /// Coin counter of the battle HUD; dropped coins fly to it.
    /// </summary>
    public class CoinGroup : MonoBehaviour
    {
        [SerializeField] private Text _lblCoin;

        public void SetText(int coins)
        {
            _lblCoin.text = coins.ToString();
        }
    }
}
