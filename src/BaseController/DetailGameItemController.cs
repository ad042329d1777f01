/*
 * Shows the detail panel for a bonus reward, a plain item, a recipe or a loot box being opened.
 * Each public method turns on exactly one of five panels, turns the rest off, and passes the data
 * to that panel's UI component. ShowGameItemDetail picks the panel from the reward type and looks
 * the model up by itemID in the matching manager singleton. A black-market reward is unwrapped to
 * the reward it holds and shown by calling ShowGameItemDetail again.
 */
using UnityEngine;
using solrezo.Items;
using solrezo.DataManager;
using solrezo.Character;

namespace solrezo.BaseController
{
    public class DetailGameItemController : MonoBehaviour
    {

        /// <summary>
        /// Five mutually exclusive panels. Every display path sets all five, so no earlier panel
        /// stays visible after a handled reward type.
        /// </summary>
        [SerializeField]
        private GameObject itemDetailObj, heroDetailObj, alliesDetailObj, lootBoxDetail, recipeDetail;

        public void ShowGameItemDetail(model.BonusItems _item)
        {
            model.BonusItems.BonusItemType bonusItemType = _item.bonusItemTypes;

            // The lookups assume the itemID exists in the matching manager; the model is read
            // right away with no null check.
            switch (bonusItemType)
            {
                case model.BonusItems.BonusItemType.ItemWeapon:
                case model.BonusItems.BonusItemType.ItemArmor:
                case model.BonusItems.BonusItemType.ItemArtifact:
                case model.BonusItems.BonusItemType.Material:

                    // Weapons, armor, artifacts and materials all share the generic item panel.
                    ItemModel curItem = GameDataManager.GetInstance().GetItemWithId(_item.itemID);
                    GameItemsType gameItemType = curItem.gameItemType;

                    itemDetailObj.SetActive(true);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(false);

                    // Passes null as the second argument to SetItemDetail, as ShowItemDetail does
                    // below.
                    itemDetailObj.GetComponent<solrezo.UI.GameItemDetail>().SetItemDetail(curItem, null);

                    break;
                case model.BonusItems.BonusItemType.MainHero:

                    CharacterModel mainHero = GameDataManager.GetInstance().GetMainHeroWithId(_item.itemID);
                    GameItemsType mainHeroItemType = mainHero.gameItemType;

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(true);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(false);

                    heroDetailObj.GetComponent<HeroUIController>().SetHeroData(mainHero);

                    break;
                case model.BonusItems.BonusItemType.AllyHero:

                    CharacterModel heroSupport = GameDataManager.GetInstance().GetAlliesHeroWithID(_item.itemID);
                    GameItemsType heroSupportItemType = heroSupport.gameItemType;

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(true);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(false);

                    alliesDetailObj.GetComponent<HeroSupportDetailUI>().SetHeroData(heroSupport);

                    break;
                case model.BonusItems.BonusItemType.LootBox:

                    model.TreaSureModel lootBoxItem = LootBoxManager.GetInstance().GetTreaSureModelWithID(_item.itemID);

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(true);
                    recipeDetail.SetActive(false);

                    lootBoxDetail.GetComponent<PopupLootBoxInfo>().SetLootBoxData(lootBoxItem);

                    break;
                case model.BonusItems.BonusItemType.Recipe:



                    CraftModel recipeItem = CraftManager.GetInstance().GetCraftModelByID(_item.itemID);
                    GameItemsType gameItemTypeRecipe = recipeItem.gameItemType;

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(true);

                    recipeDetail.GetComponent<solrezo.UI.RecipeDetailUI>().SetRecipeDetail(recipeItem);

                    break;
                case model.BonusItems.BonusItemType.BlackMarketItem:

					// Looks up the black-market offer by itemID, then shows the reward it contains
					// by calling this method again with that offer's items, so the panel shown is
					// that reward's panel.
					model.BlackMarketItemModel curblackMarketItem = BlackMarketManager.GetInstance().GetBlackMarketItemWithID(_item.itemID);
                    ShowGameItemDetail(curblackMarketItem.items);

                    break;
                // Raid tickets and IAP packs have no panel here, so the panel from an earlier call
                // stays as it was.
                case model.BonusItems.BonusItemType.RaidTicket:
				case model.BonusItems.BonusItemType.IAPPack:
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Shows an item model directly, skipping the lookup by ID that ShowGameItemDetail does.
        /// </summary>
        public void ShowItemDetail(ItemModel curItems)
        {
            GameItemsType gameItemType = curItems.gameItemType;

            itemDetailObj.SetActive(true);
            heroDetailObj.SetActive(false);
            alliesDetailObj.SetActive(false);
            lootBoxDetail.SetActive(false);
            recipeDetail.SetActive(false);

            itemDetailObj.GetComponent<solrezo.UI.GameItemDetail>().SetItemDetail(curItems, null);

        }

        /// <summary>
        /// Shows a recipe model directly in the recipe panel.
        /// </summary>
        public void ShowCraftDetail(CraftModel curRecipe)
        {
            GameItemsType gameItemType = curRecipe.gameItemType;

            itemDetailObj.SetActive(false);
            heroDetailObj.SetActive(false);
            alliesDetailObj.SetActive(false);
            lootBoxDetail.SetActive(false);
            recipeDetail.SetActive(true);

            recipeDetail.GetComponent<solrezo.UI.RecipeDetailUI>().SetRecipeDetail(curRecipe);

        }

        /// <summary>
        /// Uses the loot-box panel for opening rather than info: numbOpen is passed to
        /// PopupLootBoxInfo.OpenLootBox together with the box.
        /// </summary>
        public void OpenLootBox(model.TreaSureModel _lootBox, int numbOpen)
        {

            itemDetailObj.SetActive(false);
            heroDetailObj.SetActive(false);
            alliesDetailObj.SetActive(false);
            lootBoxDetail.SetActive(true);
            recipeDetail.SetActive(false);

            lootBoxDetail.GetComponent<PopupLootBoxInfo>().OpenLootBox(_lootBox, numbOpen);

        }

    }
}
