/*
 * Shows the player's owned support heroes as a pooled list of cells under listAllies, keeps one
 * cell selected, and pushes the selected hero into the alliesUI detail panel. Enabling the
 * component shows that panel and rebuilds the list from GameDataManager. The rebuild keeps only
 * support characters whose charID is in the player's ally dictionary and copies the stored level
 * onto each of them. Cells are reused by index, new ones are instantiated and wired to SelectHero,
 * and extra cells are hidden. curHero carries the wanted selection across rebuilds, and the first
 * cell is chosen when there is none.
 */
using System.Collections.Generic;
using UnityEngine;
using solrezo.DataManager;
using solrezo.Character;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class ListAlliesUI : MonoBehaviour
    {
        public static ListAlliesUI Instance => SingletonClass<ListAlliesUI>.Instance;
        [SerializeField] private Transform listAllies;
        [SerializeField] private GameObject alliesCellPrefabs;
        [SerializeField] private HeroSupportDetailUI alliesUI;

        /// <summary>
        /// Keyed by charID; Start and every load reassign it to the player's own dictionary object,
        /// so lookups always see the current player data.
        /// </summary>
        public Dictionary<int, AllyHeroesDBModel> listAllyHeroesDB = new Dictionary<int, AllyHeroesDBModel>();
        /// <summary>
        /// Rebuilt from scratch on each load; cell i in listAlliesCell shows listCharacters[i].
        /// </summary>
        private ListCharacter listAlliesHero = new ListCharacter();
        /// <summary>
        /// Cell pool whose indexes line up with listAlliesHero; cells past the hero count are
        /// hidden rather than destroyed, so they can be reused later.
        /// </summary>
        private List<GameObject> listAlliesCell = new List<GameObject>();
        private GameObject currentCell;
        /// <summary>
        /// Hero to reselect after a rebuild, matched by charID; set by SellectAllies and by every
        /// SelectHero call, so it is non-null once anything has been selected.
        /// </summary>
        private CharacterModel curHero;

        private void Start()
        {
            listAllyHeroesDB = GameDataManager.GetInstance().playerData.listAllyHeroesDB;
        }

        private void OnEnable()
        {
            if(alliesUI != null)
            {
                alliesUI.gameObject.SetActive(true);
            }
            // Rebuilds on every enable so allies gained or levelled while the tab was hidden show
            // up.
            ReloadListAllies();
        }

        private void OnDisable()
        {
            if (alliesUI != null)
            {
                alliesUI.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Records the wanted hero and enables the tab; the reload that runs on enable (or here,
        /// when the tab is already active) then selects that hero's cell by charID.
        /// </summary>
        public void SellectAllies(HeroInCastleUI _alliesUI)
        {
            curHero = _alliesUI.GetCurentHero();
            if (this.gameObject.activeSelf)
                ReloadListAllies();
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns at once if any cell exists, so it only fills an empty pool; later refreshes need
        /// ReloadListAllies, which also pushes the selection into alliesUI at the end.
        /// </summary>
        public void LoadListAllies()
        {
            if (listAlliesCell.Count > 0)
                return;

            listAllyHeroesDB = GameDataManager.GetInstance().playerData.listAllyHeroesDB;
            listAlliesHero.listCharacters.Clear();
            ListCharacter listAlly = GameDataManager.GetInstance().GetlistSupportCharacter();

            for (int i = 0; i < listAlly.listCharacters.Count; i++)
            {
                CharacterModel ally = listAlly.listCharacters[i];
                // Support characters missing from the ally dictionary are not owned and are
                // skipped.
                if (listAllyHeroesDB.ContainsKey(ally.charID))
                {
                    AllyHeroesDBModel allyDB = listAllyHeroesDB[ally.charID];

                    // The level is written onto the model object returned by
                    // GetlistSupportCharacter, not onto a separate copy made here.
                    ally.level = allyDB.level;
                    listAlliesHero.listCharacters.Add(ally);
                }
            }

            for (int i = 0; i < listAlliesHero.listCharacters.Count; i++)
            {
                GameObject alliesCell;
                if (i < listAlliesCell.Count)
                {
                    alliesCell = listAlliesCell[i];
                    alliesCell.SetActive(true);
                }
                else
                {
                    alliesCell = GameObject.Instantiate(alliesCellPrefabs);

                    alliesCell.transform.SetParent(listAllies);
                    alliesCell.transform.localScale = new Vector3(1, 1, 1);
                    alliesCell.transform.localPosition = new Vector3(0, 0, 0);
                    alliesCell.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    listAlliesCell.Add(alliesCell);

                    // The lambda captures the loop-local alliesCell, so each button selects its
                    // own cell; listeners are added only when a cell is created, so reused cells
                    // never get a second listener.
                    alliesCell.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SelectHero(alliesCell);
                    });
                }

                alliesCell.GetComponent<HeroCellTabCastleUI>().SetHeroData(listAlliesHero.listCharacters[i]);
                // SelectHero returns early for the cell that is already current, so a repeated
                // match does nothing.
                if (curHero != null && curHero.charID == listAlliesHero.listCharacters[i].charID)
                {
                    SelectHero(alliesCell);
                }
            }

            // Fallback when no hero is wanted: the first cell is selected, which also sets
            // curHero.
            if(curHero == null && listAlliesHero.listCharacters.Count > 0)
            {
                SelectHero(listAlliesCell[0]);
            }
            
            // Example: 5 pooled cells and 3 allies hides cells 3 and 4.
            for (int i = listAlliesHero.listCharacters.Count; i < listAlliesCell.Count; i++)
            {
                listAlliesCell[i].SetActive(false);
            }
        }

        /// <summary>
        /// Same rebuild as LoadListAllies, but it runs whether or not cells exist and finishes by
        /// refreshing the detail panel.
        /// </summary>
        public void ReloadListAllies()
        {
            listAllyHeroesDB = GameDataManager.GetInstance().playerData.listAllyHeroesDB;
            listAlliesHero.listCharacters.Clear();
            ListCharacter listAlly = GameDataManager.GetInstance().GetlistSupportCharacter();

            for (int i = 0; i < listAlly.listCharacters.Count; i++)
            {
                CharacterModel ally = listAlly.listCharacters[i];
                if (listAllyHeroesDB.ContainsKey(ally.charID))
                {
                    AllyHeroesDBModel allyDB = listAllyHeroesDB[ally.charID];

                    ally.level = allyDB.level;
                    listAlliesHero.listCharacters.Add(ally);
                }
            }

            for (int i = 0; i < listAlliesHero.listCharacters.Count; i++)
            {
                GameObject alliesCell;
                if (i < listAlliesCell.Count)
                {
                    alliesCell = listAlliesCell[i];
                    alliesCell.SetActive(true);
                }
                else
                {
                    alliesCell = GameObject.Instantiate(alliesCellPrefabs);

                    alliesCell.transform.SetParent(listAllies);
                    alliesCell.transform.localScale = new Vector3(1, 1, 1);
                    alliesCell.transform.localPosition = new Vector3(0, 0, 0);
                    listAlliesCell.Add(alliesCell);

                    alliesCell.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SelectHero(alliesCell);
                    });
                }

                alliesCell.GetComponent<HeroCellTabCastleUI>().SetHeroData(listAlliesHero.listCharacters[i]);
                // Matching is by charID, so the wanted hero is found even when the rebuilt list
                // holds different model objects.
                if (curHero != null && curHero.charID == listAlliesHero.listCharacters[i].charID)
                {
                    SelectHero(alliesCell);
                }
            }

            // Surplus cells are hidden before the fallback selection below, which always uses cell
            // 0 and so is never a hidden cell.
            for (int i = listAlliesHero.listCharacters.Count; i < listAlliesCell.Count; i++)
            {
                listAlliesCell[i].SetActive(false);
            }

            // Example: 3 allies and curHero null selects cell 0, and curHero becomes that cell's
            // hero.
            if (curHero == null && listAlliesHero.listCharacters.Count > 0)
            {
                SelectHero(listAlliesCell[0]);
            }

            // SelectHero skips the panel when the same cell stays selected, so the panel is
            // refreshed here to pick up changes such as a new level.
            if (alliesUI != null && currentCell != null)
            {
                alliesUI.SetHeroData(currentCell.GetComponent<HeroCellTabCastleUI>().GetCurrentHero());
            }

        }

        /// <summary>
        /// Deselects the old cell, marks the new one, updates the panel and stores its hero in
        /// curHero; choosing the current cell again does nothing.
        /// </summary>
        public void SelectHero(GameObject cellSelect)
        {
            if (currentCell != null && currentCell == cellSelect)
                return;
            
            if(currentCell != null)
            {
                currentCell.GetComponent<HeroCellTabCastleUI>().SelectHero(false);
            }

            currentCell = cellSelect;
            currentCell.GetComponent<HeroCellTabCastleUI>().SelectHero(true);

            if (alliesUI != null)
            {
                alliesUI.SetHeroData(currentCell.GetComponent<HeroCellTabCastleUI>().GetCurrentHero());
            }

            // Stored so the next reload reselects this hero by charID.
            curHero = currentCell.GetComponent<HeroCellTabCastleUI>().GetCurrentHero();
        }
    }
}
