/*
 * Drives the heroes page: a horizontal snap scroll with one HeroUIController page per main
 * character, plus equipping and unequipping items on the hero of the current page. On enable it
 * syncs the pages and small icons with the player's main character list, but only when the count
 * has changed. It may then schedule a scroll reload or a tutorial popup, and it clicks the weapon
 * tab button after a short delay. Item actions resolve the selected hero from the scroll's page
 * index. They then update the inventory tab lists, the hero's saved record in listMainHeroesDB,
 * the hero page and the slot view, in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;
using solrezo.Items;
using solrezo.Character;
using UnityEngine.UI;
using solrezo.DataManager;
using solrezo.TalentTrees;

namespace solrezo.BaseController
{
    public class ListHeroesController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake only by the first instance; later instances leave it pointing at the first.
        /// </summary>
        public static ListHeroesController Instance;
        public PopupItemsController popupItems;
        /// <summary>
        /// Indexed in step with listHero, so it needs at least listHero.Count entries.
        /// </summary>
        public GameObject[] heroSmallIcons;
        public List<HeroUIController> listHero = new List<HeroUIController>();
        [SerializeField] private Button _btnWeapon;
        [SerializeField] private HorizontalScrollSnap scrollPage;
        [SerializeField] private ListItemTabController listItemTab;
        [SerializeField] private GameObject popupTutorial;
        [SerializeField] private GameObject popupTutorialEquipItems;
        /// <summary>
        /// Last resolved hero page; it keeps its old value when the scroll page index is out of
        /// range.
        /// </summary>
        private HeroUIController heroSelect;
        /// <summary>
        /// Main character count at the last sync; it starts at 0, so the first enable with any main
        /// characters fills the pages.
        /// </summary>
        private int numbHero = 0;

        void Awake()
        {
            if (Instance == null)
                Instance = this;
        }

        private void SetTabWeapon()
        {
            // Invoking onClick runs the button's listeners as if it had been clicked.
            _btnWeapon.onClick.Invoke();
        }

        private void OnEnable()
        {
            // Only the count is compared, so a list that changed but kept its size does not
            // refresh the pages.
            if(numbHero != GameDataManager.GetInstance().playerData.listMainCharacter.listCharacters.Count)
            {
                for (int i = 0; i< listHero.Count; i++)
                {
                    if(i < GameDataManager.GetInstance().playerData.listMainCharacter.listCharacters.Count)
                    {
                        listHero[i].gameObject.SetActive(true);
                        listHero[i].SetHeroData(GameDataManager.GetInstance().playerData.listMainCharacter.listCharacters[i]);
                        heroSmallIcons[i].SetActive(true);
                    }
                    else
                    {
                        heroSmallIcons[i].SetActive(false);
                        listHero[i].gameObject.SetActive(false);
                    }
                }
                // The scroll reload is skipped on the first sync and runs only when pages had
                // already been filled before.
                if(numbHero > 0)
                {
                    StartCoroutine(ReloadScroll());
                }
                numbHero = GameDataManager.GetInstance().playerData.listMainCharacter.listCharacters.Count;
            }

            PlayerDataModel _data = GameDataManager.GetInstance().playerData._playerdata;
            // GetInt returns 0 for a missing key, so the tutorial only runs once this key has been
            // set to 1.
            if (PlayerPrefs.GetInt("ReadyTutorial") == 1)
            {
                StartCoroutine(ShowTutorial(_data.Tutorial));
            }

            if(_btnWeapon != null)
            {
                // Called by method name after 0.1 s; OnDisable cancels it if the page closes
                // first.
                Invoke("SetTabWeapon", 0.1f);
            }
        }

        private void OnDisable()
        {
            CancelInvoke("SetTabWeapon");
        }

        IEnumerator ShowTutorial(int tutorial)
        {
            yield return new WaitForSeconds(0.5f);
            // Only tutorial values 2, 5 and 6 open a popup; any other value does nothing after the
            // wait.
            if (tutorial == 2)
            {
                popupTutorial.SetActive(true);
            }
            else if (tutorial == 5 || tutorial == 6)
            {
                popupTutorialEquipItems.SetActive(true);
            }
        }

        // reload scroll when reload hero to display in the right position
        IEnumerator ReloadScroll()
        {
            yield return new WaitForSeconds(0.5f);
            // Uses the first HorizontalScrollSnap found on this object or its children, not the
            // scrollPage field.
            this.gameObject.GetComponentInChildren<HorizontalScrollSnap>().ReloadScroll();
        }

        public HeroUIController GetCurrentHero()
        {
            // An out-of-range or missing page leaves heroSelect as it was.
            if(scrollPage != null && scrollPage.GetCurrentPage() >= 0 && scrollPage.GetCurrentPage() < listHero.Count)
            {
                heroSelect = listHero[scrollPage.GetCurrentPage()];
            }
            if (heroSelect == null)
            {
                // Throws when listHero is empty.
                heroSelect = listHero[0];
            }
            return heroSelect;
        }

        public void SelectItem(ItemModel _item)
        {
            if (scrollPage != null && scrollPage.GetCurrentPage() >= 0 && scrollPage.GetCurrentPage() < listHero.Count)
            {
                heroSelect = listHero[scrollPage.GetCurrentPage()];
            }

            // heroSelect is passed on as it is, so it can be null when no page has ever been
            // resolved.
            GamePopupController.GetInstance().SelectItem(_item, heroSelect);
        }

        public void EquipItem(ItemModel _item)
        {
            if (scrollPage != null && scrollPage.GetCurrentPage() >= 0 && scrollPage.GetCurrentPage() < listHero.Count)
            {
                heroSelect = listHero[scrollPage.GetCurrentPage()];
            }

            if(heroSelect != null)
            {
                // In each case the slot's current item is read through GetItemEquip before the
                // last line replaces it. Example: with weapon A worn, equipping B puts A back in
                // the tab list, removes B from it, swaps A for B in the saved record and the hero
                // page, and then the slot shows B.
                switch (_item.itemType)
                {
                    case ItemType.Weapon:
                        if (heroSelect.GetCurWeapon() != null)
                        {
                            listItemTab.EquipItemWeapon(_item, heroSelect.GetCurWeapon().GetItemEquip());
                            GameDataManager.GetInstance().playerData.listMainHeroesDB[heroSelect.GetCurentHero().charID].EquipItem(_item, heroSelect.GetCurWeapon().GetItemEquip());
                            heroSelect.EquipItem(_item, heroSelect.GetCurWeapon().GetItemEquip());
                            heroSelect.GetCurWeapon().EquipItem(_item);
                        }
                        break;
                    case ItemType.Armor:
                        if (heroSelect.GetCurArmor() != null)
                        {
                            listItemTab.EquipItemArmor(_item, heroSelect.GetCurArmor().GetItemEquip());
                            GameDataManager.GetInstance().playerData.listMainHeroesDB[heroSelect.GetCurentHero().charID].EquipItem(_item, heroSelect.GetCurArmor().GetItemEquip());
                            heroSelect.EquipItem(_item, heroSelect.GetCurArmor().GetItemEquip());
                            heroSelect.GetCurArmor().EquipItem(_item);
                        }
                        break;
                    case ItemType.Artifact:
                        if (heroSelect.GetCurArtifact() != null)
                        {
                            listItemTab.EquipItemArtifact(_item, heroSelect.GetCurArtifact().GetItemEquip());
                            GameDataManager.GetInstance().playerData.listMainHeroesDB[heroSelect.GetCurentHero().charID].EquipItem(_item, heroSelect.GetCurArtifact().GetItemEquip());
                            heroSelect.EquipItem(_item, heroSelect.GetCurArtifact().GetItemEquip());
                            heroSelect.GetCurArtifact().EquipItem(_item);
                        }
                        break;
                }
            }
            // The popup closes even when no hero or slot was found.
            GamePopupController.GetInstance().ClosePopup();
        }

        public void UnEquipItem(ItemModel _item)
        {
            if (scrollPage != null && scrollPage.GetCurrentPage() >= 0 && scrollPage.GetCurrentPage() < listHero.Count)
            {
                heroSelect = listHero[scrollPage.GetCurrentPage()];
            }

            if (heroSelect != null)
            {
                // The hero page drops the item before the type check, so this happens even when
                // the matching slot is missing.
                heroSelect.EquipItem(null, _item);
                switch (_item.itemType)
                {
                    case ItemType.Weapon:
                        if (heroSelect.GetCurWeapon() != null)
                        {
                        // A null equipItem makes the tab list only add the item back, because
                        // RemoveItem ignores null.
                        listItemTab.EquipItemWeapon(null, _item);
                            GameDataManager.GetInstance().playerData.listMainHeroesDB[heroSelect.GetCurentHero().charID].UnEquipItem(_item);
                            heroSelect.GetCurWeapon().EquipItem(null);
                        }
                        break;
                    case ItemType.Armor:
                        if (heroSelect.GetCurArmor() != null)
                        {
                            listItemTab.EquipItemArmor(null, _item);
                            GameDataManager.GetInstance().playerData.listMainHeroesDB[heroSelect.GetCurentHero().charID].UnEquipItem(_item);
                            heroSelect.GetCurArmor().EquipItem(null);
                        }
                        break;
                    case ItemType.Artifact:
                        if (heroSelect.GetCurArtifact() != null)
                        {
                            listItemTab.EquipItemArtifact(null, _item);
                            GameDataManager.GetInstance().playerData.listMainHeroesDB[heroSelect.GetCurentHero().charID].UnEquipItem(_item);
                            heroSelect.GetCurArtifact().EquipItem(null);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Refreshes every page, including hidden ones.
        /// </summary>
        public void UpdateHeroUIStates()
        {
            for(int i = 0; i < listHero.Count; i++)
            {
                listHero[i].UpdateButtonUseState();
            }
        }
    }
}
