/*
 * Each public method goes through SetReward, which builds a BonusItems carrying only the item id
 * and its material or recipe kind, takes its sprite from GamePrefabsManager and writes the count
 * text. The preview methods show a min-max range. The claim methods first grant the drop through
 * GameItemManager and then show "x" and the count.
 */
using solrezo.DataManager;
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.Items
{
    /// <summary>
    /// One reward cell of the level detail and the end-game popups: previews a possible material
    /// or recipe drop, or grants a dropped one and shows its count.
    /// </summary>
    public class ItemEndGameRewardUI : MonoBehaviour
    {
        public Text lblNumb;
        public TMP_Text lblNumbTMP;
        [SerializeField]
        private Image imgItem;

        public void ShowItemBonusDetail(BonusMaterial _material)
        {
            // Minimum 2 and maximum 5 show "2-5".
            SetReward(BonusItems.BonusItemType.Material, _material.materialId, _material.minNumbMaterial + "-" + _material.maxNumbMaterial);
        }

        public void ShowRecipeDetail(BonusRecipe _recipe)
        {
            SetReward(BonusItems.BonusItemType.Recipe, _recipe.recipeID, _recipe.minNumbRecipe + "-" + _recipe.maxNumbRecipe);
        }

        public void ClaimItem(BonusMaterial _material)
        {
            GameItemManager.GetInstance().ClaimItem(_material);
            SetReward(BonusItems.BonusItemType.Material, _material.materialId, "x" + _material.numbMaterial);
        }

        public void ClaimRecipe(BonusRecipe _recipe)
        {
            // SetReward leaves numbItems unset, so the count is written before ClaimBonusItem
            // reads the item.
            BonusItems _item = SetReward(BonusItems.BonusItemType.Recipe, _recipe.recipeID, "x" + _recipe.numbRecipe);
            _item.numbItems = _recipe.numbRecipe;
            GameItemManager.GetInstance().ClaimBonusItem(_item, false);
        }

        private BonusItems SetReward(BonusItems.BonusItemType _type, int _itemID, string _numb)
        {
            BonusItems _item = new BonusItems { itemID = _itemID, bonusItemTypes = _type };
            imgItem.sprite = GamePrefabsManager.GetInstance().GetBonusItemSprite(_item);
            // Either label may be unassigned; when both are assigned, both get the same text.
            if (lblNumb != null)
            {
                lblNumb.text = _numb;
            }
            if (lblNumbTMP != null)
            {
                lblNumbTMP.text = _numb;
            }
            return _item;
        }
    }
}
