using solrezo.DataManager;
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.ui
{
    /// <summary>
    /// One reward tile of a bonus pack: an amount of coins or gems, or a reward item with its
    /// picture, name and count.
    /// </summary>
    public class ItemBonusPackUI : MonoBehaviour
    {
        [SerializeField]
        private Image imgItem;
        [SerializeField]
        private TextMeshProUGUI lblName, lblNumb;

        public void SetBonusCoins(int amount)
        {
            lblNumb.text = MPHelper.FormatGameMoney(amount);
        }

        public void SetItemBonus(BonusItems item)
        {
            imgItem.sprite = GamePrefabsManager.GetInstance().GetBonusItemSprite(item);
            lblName.text = item.itemName;
            lblNumb.text = "x" + item.numbItems;
        }
    }
}
