/*
 * Keeps a stack of the home scene's popups over one shared black filter. Each Show or Select
 * method opens its popup through OpenPopup, which pushes it and shows the filter, and then hands
 * the popup its data. ClosePopup pops and hides only the top entry, and hides the filter once the
 * stack is empty. Other scripts reach it through the static instance that Awake stores, so a call
 * made before that Awake finds null.
 */
using System.Collections.Generic;
using solrezo.Character;
using solrezo.DataManager;
using solrezo.Items;
using solrezo.model;
using solrezo.UI;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// Opens the home scene's popups behind the black filter; ClosePopup closes the one opened
    /// last, and the filter stays while any is open.
    /// </summary>
    public class GamePopupController : MonoBehaviour
    {
        private static GamePopupController instance;

        [SerializeField] private GameObject blackFilter;
        [SerializeField] private DailyGiftController popupDailyGift;
        [SerializeField] private TutorialEquipHero popupTutorialEquipHero;
        [SerializeField] private PopupItemsController popupItems;
        [SerializeField] private GameObject popupUpgradeHero;
        [SerializeField] private GameObject popupEvolutionHero;
        [SerializeField] private PopupLootBoxInfo popupLootBoxInfo;
        [SerializeField] private DetailGameItemController popupReward;
        [SerializeField] private MapCollectController popupMapCollect;

        /// <summary>
        /// The most recent popup is on top, and ClosePopup hides it next. Opening a popup that is
        /// already open pushes it again, so the stack empties only after one close per open.
        /// </summary>
        private readonly Stack<GameObject> openPopups = new Stack<GameObject>();

        public static GamePopupController GetInstance()
        {
            return instance;
        }

        private void Awake()
        {
            instance = this;
            blackFilter.SetActive(false);
            popupDailyGift.gameObject.SetActive(false);
            popupTutorialEquipHero.gameObject.SetActive(false);
            popupItems.gameObject.SetActive(false);
            popupUpgradeHero.SetActive(false);
            popupEvolutionHero.SetActive(false);
            popupLootBoxInfo.gameObject.SetActive(false);
            popupReward.gameObject.SetActive(false);
        }

        private void OpenPopup(GameObject popup)
        {
            openPopups.Push(popup);
            blackFilter.SetActive(true);
            popup.SetActive(true);
            // A popup with a PopupController also opens through its ShowPopup; other popups rely
            // on the SetActive above.
            PopupController controller = popup.GetComponent<PopupController>();
            if (controller != null)
            {
                controller.ShowPopup();
            }
        }

        public void ClosePopup()
        {
            if (openPopups.Count > 0)
            {
                GameObject curPopup = openPopups.Pop();
                PopupController controller = curPopup.GetComponent<PopupController>();
                if (controller != null)
                {
                    controller.ClosePopup();
                }
                else
                {
                    curPopup.SetActive(false);
                }
            }
            // This runs even when nothing was popped, so a close with an empty stack just hides
            // the filter. Example: with items then map collect open, the first close keeps the
            // filter and the second turns it off.
            blackFilter.SetActive(openPopups.Count > 0);
        }

        public void ShowPopupDailyGift()
        {
            OpenPopup(popupDailyGift.gameObject);
        }

        public void ShowPopupTutorialEquipHero()
        {
            OpenPopup(popupTutorialEquipHero.gameObject);
        }

        /// <summary>
        /// hero is null when the item is picked outside the heroes tab: the popup then only shows
        /// the detail and the sell action.
        /// </summary>
        public void SelectItem(ItemModel item, HeroUIController hero)
        {
            // The popup is opened before its data is set, because its first activation runs its
            // Awake, which wires its buttons before SetItemData fills it.
            OpenPopup(popupItems.gameObject);
            popupItems.SetItemData(item, hero);
        }

        public void ShowPopupUpgradeHero(CharacterModel hero, HeroUIController heroUI)
        {
            OpenPopup(popupUpgradeHero);
            popupUpgradeHero.GetComponent<UpgradeHeroController>().SetHeroData(hero, heroUI);
        }

        public void ShowPopupEvolutionHero(CharacterModel hero, HeroUIController heroUI)
        {
            OpenPopup(popupEvolutionHero);
            popupEvolutionHero.GetComponent<UpgradeHeroController>().SetHeroData(hero, heroUI);
        }

        public void ShowPopupLootBoxInfo(TreaSureModel lootBox)
        {
            OpenPopup(popupLootBoxInfo.gameObject);
            popupLootBoxInfo.SetLootBoxData(lootBox);
        }

        public void ShowPopupCraftReward(ItemModel item, bool isNew)
        {
            OpenPopup(popupReward.gameObject);
            popupReward.ShowItemDetail(item);
        }

        public void ShowPopupAlliesReward(CharacterModel ally, bool isNew)
        {
            OpenPopup(popupReward.gameObject);
            // An ally is shown as a one-piece AllyHero reward keyed by its charID, in the same
            // reward popup that shows crafted items.
            BonusItems reward = new BonusItems();
            reward.itemID = ally.charID;
            reward.bonusItemTypes = BonusItems.BonusItemType.AllyHero;
            reward.numbItems = 1;
            popupReward.ShowGameItemDetail(reward);
        }

        public void ShowPopupMapCollect(ItemModel item)
        {
            OpenPopup(popupMapCollect.gameObject);
            // The item popup's material button leads here, so map collect sits above the item
            // popup and closes first.
            popupMapCollect.SetItemId(item);
        }
    }
}
