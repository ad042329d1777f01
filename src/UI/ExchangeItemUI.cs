/*
 * Shows one exchange offer as two labels, the amount gained and its gem price, each with a plus
 * sign and formatted by MPHelper.FormatGameMoney.
 */
using DaftAppleGames.Darktonic.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.UI {
    public class ExchangeItemUI : MonoBehaviour {

        #region member
        [SerializeField]
        TextMeshProUGUI lblAmount;
        [SerializeField]
        TextMeshProUGUI lblGem;
        #endregion

        public void SetExchangeData(long amount, long gem)
        {
            lblAmount.text = "+" + MPHelper.FormatGameMoney(amount);
            lblGem.text = "+" + MPHelper.FormatGameMoney(gem);
        }
    }
}
