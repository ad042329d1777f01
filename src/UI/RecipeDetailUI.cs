/*
 * Fills the recipe detail panel from one CraftModel. The picture comes from GamePrefabsManager
 * through a recipe-typed BonusItems built from the craft id, and each material's name is looked up
 * by its id in GameDataManager.
 */
using solrezo.DataManager;
using solrezo.Items;
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.UI
{
    /// <summary>
    /// Recipe detail panel: the item the recipe makes, its rarity, the recipes owned, and the
    /// coins and materials crafting takes.
    /// </summary>
    public class RecipeDetailUI : MonoBehaviour
    {
        [SerializeField]
        private Image imgItem;
        [SerializeField]
        private TMP_Text lblName, lblRare, lblNumb, lblCoin, lblMaterial;

        public void SetRecipeDetail(CraftModel _recipe)
        {
            // This BonusItems is used only for the sprite lookup, so the count is left at its
            // default.
            BonusItems _item = new BonusItems { itemID = _recipe.craftId, bonusItemTypes = BonusItems.BonusItemType.Recipe };
            imgItem.sprite = GamePrefabsManager.GetInstance().GetBonusItemSprite(_item);
            lblName.text = _recipe.name;
            lblRare.text = _recipe.gameItemType.ToString();
            lblNumb.text = "Owned: " + _recipe.numbCraft;
            lblCoin.text = MPHelper.FormatGameMoney(_recipe.coinCraft);
            // The label is cleared first because the loop appends to it. Without this, showing the
            // panel again would keep the previous recipe's materials.
            lblMaterial.text = "";
            foreach (CraftMaterial _material in _recipe.listMaterial)
            {
                // Each material adds one line, such as "Name x3", ending in a newline. An empty
                // material list leaves the label blank.
                lblMaterial.text += GameDataManager.GetInstance().GetItemWithId(_material.materialId).itemName + " x" + _material.numb + "\n";
            }
        }
    }
}
