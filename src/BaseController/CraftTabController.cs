/*
 * Runs the crafting tab. On opening, it clicks the recipe button after a short delay and may show
 * a tutorial; it keeps one set of recipe cells per item category and shows only the set for the
 * chosen category. ReloadListRecipe hides every category's cells, builds the chosen category's
 * cells from CraftManager's list on first use, and shows them. The SelectTab methods change the
 * category and call ReloadListRecipe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using idv.COLORY.GameDataControl;
using idv.COLORY.UIController;
using solrezo.DataManager;
using solrezo.model;
using UnityEngine.Events;
using solrezo.Items;

namespace solrezo.BaseController
{
    public class CraftTabController : MonoBehaviour
    {
        [SerializeField]
        UnityEngine.UI.Button btnRecipe;
        [SerializeField]
        Transform listRecipeUI;
        [SerializeField]
        GameObject recipeItemPrefab;

        [SerializeField]
        GameObject tutorialCraft;

        void SetTabCraft()
        {
            btnRecipe.onClick.Invoke();
        }

        /// <summary>
        /// The button click is delayed 0.1 s through Invoke by method name, so renaming SetTabCraft
        /// would silently stop it; OnDisable cancels the click if the tab closes first.
        /// </summary>
        private void OnEnable()
        {
            if (btnRecipe != null)
                Invoke("SetTabCraft", 0.1f);
            // The craft tutorial appears only when the saved tutorial step is 4 and the
            // ReadyTutorial preference is 1.
            if (GameDataManager.GetInstance().playerData._playerdata.Tutorial == 4 && PlayerPrefs.GetInt("ReadyTutorial") == 1)
            {
                StartCoroutine(ShowTutorial());
            }
        }

        IEnumerator ShowTutorial()
        {
            yield return new WaitForSeconds(0.5f);
            tutorialCraft.SetActive(true);
            // Moving the tutorial to the last sibling draws it above the other children of its
            // parent.
            tutorialCraft.GetComponent<RectTransform>().SetAsLastSibling();
        }

        private void OnDisable()
        {
            CancelInvoke("SetTabCraft");
        }

        /// <summary>
        /// Starts as Weapon, so the first SelectTabWeapon call returns at once and does not build
        /// the weapon cells; only a direct ReloadListRecipe call builds them.
        /// </summary>
        ItemType curTabType = ItemType.Weapon;
        List<GameObject> listRecipeWeapon = new List<GameObject>();
        List<GameObject> listRecipeArmor = new List<GameObject>();
        List<GameObject> listRecipeArtifact = new List<GameObject>();
        List<GameObject> listRecipeMaterial = new List<GameObject>();

        public void ReloadListRecipe()
        {
            ShowListRecipe(listRecipeWeapon, false);
            ShowListRecipe(listRecipeArmor, false);
            ShowListRecipe(listRecipeArtifact, false);
            ShowListRecipe(listRecipeMaterial, false);
            // Weapon is the fallback for any category without its own case below.
            List<GameObject> listRecipe = listRecipeWeapon;
            List<CraftModel> listCraft = CraftManager.GetInstance().GetListCraftWeapon();
            switch (curTabType)
            {
                case ItemType.Armor:
                    listRecipe = listRecipeArmor;
                    listCraft = CraftManager.GetInstance().GetListCraftArmor();
                    break;
                case ItemType.Artifact:
                    listRecipe = listRecipeArtifact;
                    listCraft = CraftManager.GetInstance().GetListCraftArtifact();
                    break;
                case ItemType.Material:
                    listRecipe = listRecipeMaterial;
                    listCraft = CraftManager.GetInstance().GetListCraftMaterial();
                    break;
            }
            // Each tab's cells are made once from the prefab; later reloads only refresh them.
            if (listRecipe.Count == 0)
            {
                for (int i = 0; i < listCraft.Count; i++)
                {
                    GameObject _go = Instantiate(recipeItemPrefab, listRecipeUI);
                    _go.GetComponent<ItemRecipeUI>().SetRecipeData(listCraft[i]);
                    listRecipe.Add(_go);
                }
            }
            ShowListRecipe(listRecipe, true);
        }

        /// <summary>
        /// Toggles every cell in the list and passes the same flag to each cell's CheckRecipeData.
        /// </summary>
        private void ShowListRecipe(List<GameObject> listRecipe, bool show)
        {
            for (int i = 0; i < listRecipe.Count; i++)
            {
                var _go = listRecipe[i];
                _go.SetActive(show);
                _go.GetComponent<ItemRecipeUI>().CheckRecipeData(show);
            }
        }

        /// <summary>
        /// Each tab selector ignores a click on the tab already shown, so its cells are not
        /// refreshed again.
        /// </summary>
        public void SelectTabWeapon()
        {
            if (curTabType == ItemType.Weapon)
            {
                return;
            }
            curTabType = ItemType.Weapon;
            ReloadListRecipe();
        }

        public void SelectTabArmor()
        {
            if (curTabType == ItemType.Armor)
            {
                return;
            }
            curTabType = ItemType.Armor;
            ReloadListRecipe();
        }

        public void SelectTabArtifact()
        {
            if (curTabType == ItemType.Artifact)
            {
                return;
            }
            curTabType = ItemType.Artifact;
            ReloadListRecipe();
        }

        public void SelectTabMaterial()
        {
            if (curTabType == ItemType.Material)
            {
                return;
            }
            curTabType = ItemType.Material;
            ReloadListRecipe();
        }
    }
}
