using solrezo.DataManager;
using solrezo.Items;
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace idv.COLORY.UIController
{
    /// <summary>
    /// One recipe cell of the craft tab: the item it makes, the recipes owned (greyed out when
    /// none), and a press that opens the recipe's detail.
    /// </summary>
    public class ItemRecipeUI : MonoBehaviour
    {
        [SerializeField]
        private Image imgItem;
        [SerializeField]
        private TMP_Text lblName, lblNumb;
        [SerializeField]
        private GameObject lockObj;
        [SerializeField]
        private Button btnRecipe;

        private CraftModel curRecipe;

        public void SetRecipeData(CraftModel _recipe)
        {
            curRecipe = _recipe;
            imgItem.sprite = GamePrefabsManager.GetInstance().GetBonusItemSprite(GetRecipeBonus());
            lblName.text = _recipe.name;
            btnRecipe.onClick.RemoveAllListeners();
            btnRecipe.onClick.AddListener(ShowRecipeDetail);
            CheckRecipeData(true);
        }

        /// <summary>
        /// A shown cell re-reads the count, which rewards may have raised since it was made.
        /// </summary>
        public void CheckRecipeData(bool show)
        {
            if (!show)
            {
                return;
            }
            lblNumb.text = curRecipe.numbCraft.ToString();
            lockObj.SetActive(curRecipe.numbCraft <= 0);
        }

        public void ShowRecipeDetail()
        {
            MainController.GetInstance().ShowPopupItemDetail(GetRecipeBonus());
        }

        private BonusItems GetRecipeBonus()
        {
            return new BonusItems { itemID = curRecipe.craftId, numbItems = curRecipe.numbCraft, bonusItemTypes = BonusItems.BonusItemType.Recipe };
        }
    }
}
