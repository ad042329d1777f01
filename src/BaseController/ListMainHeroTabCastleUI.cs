/*
 * Shows the player's main characters as pooled cells under listHero, keeps one selected, and feeds
 * the selected hero to heroUI. On enable the panel is shown with the main hero from
 * GameDataManager, or with the first main character when there is none. LoadListMainHero and
 * ReloadListHero both reuse cells by index, create missing ones, hide extra ones and select the
 * main hero's cell. Both fall back to the first cell when the selection is missing or hidden. They
 * differ in matching the main hero by reference or by charID, and in resetting the rotation of
 * reused cells. This class adds no click listeners to its cells.
 */
using System.Collections.Generic;
using UnityEngine;
using solrezo.Character;
using solrezo.DataManager;

namespace solrezo.BaseController
{
    public class ListMainHeroTabCastleUI : MonoBehaviour
    {
        public static ListMainHeroTabCastleUI Instance => SingletonClass<ListMainHeroTabCastleUI>.Instance;
        [SerializeField] private Transform listHero;
        /// <summary>
        /// Serialized, so it may start with cells set in the inspector; index i shows main
        /// character i.
        /// </summary>
        [SerializeField] private List<GameObject> listMainHeroCell = new List<GameObject>();
        [SerializeField] private GameObject mainHeroCellPrefabs;
        private ListCharacter listMainHero;
        [SerializeField] private HeroUIController heroUI;
        /// <summary>
        /// Selected cell; it can end up hidden after a reload, which triggers the fallback to cell
        /// 0.
        /// </summary>
        private GameObject currentCell;

        private void OnEnable()
        {
            if(heroUI != null)
            {
                heroUI.gameObject.SetActive(true);
                CharacterModel _mainHero = GameDataManager.GetInstance().GetMainHero();
                if (_mainHero != null)
                {
                    heroUI.SetHeroData(_mainHero);
                }
                else
                {
                    // Throws when the player has no main characters.
                    heroUI.SetHeroData(GameDataManager.GetInstance().GetListMainCharacter().listCharacters[0]);
                }
            }
        }

        private void OnDisable()
        {
            if (heroUI != null)
            {
                heroUI.gameObject.SetActive(false);
            }
        }

        public void LoadListMainHero()
        {
            CharacterModel _mainHero = GameDataManager.GetInstance().GetMainHero();
            listMainHero = GameDataManager.GetInstance().playerData.listMainCharacter;

            for (int i = 0; i < listMainHero.listCharacters.Count; i++)
            {
                GameObject cell;
                if (i < listMainHeroCell.Count)
                {
                    cell = listMainHeroCell[i];
                    cell.SetActive(true);
                    cell.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    cell = GameObject.Instantiate(mainHeroCellPrefabs);

                    cell.transform.SetParent(listHero);
                    cell.transform.localScale = new Vector3(1, 1, 1);
                    cell.transform.localPosition = new Vector3(0, 0, 0);
                    cell.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    listMainHeroCell.Add(cell);
                }
                cell.GetComponent<HeroCellTabCastleUI>().SetMainHeroData(listMainHero.listCharacters[i]);

                // A reference comparison: it matches only when GetMainHero returns the same object
                // that is held in the list.
                if(_mainHero == listMainHero.listCharacters[i])
                {
                    SelectHero(cell);
                    heroUI.SetHeroData(_mainHero);
                }
            }

            // Example: 4 pooled cells and 2 main characters hides cells 2 and 3.
            for (int i = listMainHero.listCharacters.Count; i < listMainHeroCell.Count; i++)
            {
                listMainHeroCell[i].SetActive(false);
            }

            if(currentCell == null || !currentCell.activeSelf)
            {
                // Only when nothing is selected yet, or the selected cell was hidden; this throws if
                // the pool is empty and there are no main heroes.
                SelectHero(listMainHeroCell[0]);
            }

        }

        public void ReloadListHero()
        {
            listMainHero = GameDataManager.GetInstance().playerData.listMainCharacter;
            CharacterModel _mainHero = GameDataManager.GetInstance().GetMainHero();

            for (int i = 0; i < listMainHero.listCharacters.Count; i++)
            {
                GameObject cell;
                if (i < listMainHeroCell.Count)
                {
                    cell = listMainHeroCell[i];
                    cell.SetActive(true);
                }
                else
                {
                    cell = GameObject.Instantiate(mainHeroCellPrefabs);

                    cell.transform.SetParent(listHero);
                    cell.transform.localScale = new Vector3(1, 1, 1);
                    cell.transform.localPosition = new Vector3(0, 0, 0);
                    
                    listMainHeroCell.Add(cell);
                }
                cell.GetComponent<HeroCellTabCastleUI>().SetMainHeroData(listMainHero.listCharacters[i]);
                // Matching by charID finds the main hero even when it is a different object from
                // the list entry.
                if (_mainHero != null && _mainHero.charID == listMainHero.listCharacters[i].charID)
                {
                    SelectHero(cell);
                    heroUI.SetHeroData(_mainHero);
                }
            }

            for (int i = listMainHero.listCharacters.Count; i < listMainHeroCell.Count; i++)
            {
                listMainHeroCell[i].SetActive(false);
            }

            // Example: cell 2 was selected and the list shrank to 2 heroes, so cell 2 is now
            // hidden and cell 0 is selected.
            if (currentCell == null || !currentCell.activeSelf)
            {
                SelectHero(listMainHeroCell[0]);
            }
        }

        /// <summary>
        /// Same selection steps as in ListAlliesUI, but no hero is stored, so nothing here
        /// remembers the choice across reloads apart from currentCell itself.
        /// </summary>
        public void SelectHero(GameObject cellSelect)
        {
            if (currentCell != null && currentCell == cellSelect)
                return;

            if (currentCell != null)
            {
                currentCell.GetComponent<HeroCellTabCastleUI>().SelectHero(false);
            }

            currentCell = cellSelect;
            currentCell.GetComponent<HeroCellTabCastleUI>().SelectHero(true);

            if (heroUI != null)
            {
                heroUI.SetHeroData(currentCell.GetComponent<HeroCellTabCastleUI>().GetCurrentHero());
            }
        }
    }
}
