/*
 * Shows one level's label, earned stars and lock state, and hands a press back to the
 * LevelListController that filled it, which opens the level's detail.
 */
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// One level of the fight tab's list: its number, the stars earned and a lock mark; pressing
    /// an unlocked cell opens the level's detail.
    /// </summary>
    public class LevelCellUI : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text lblLevel;
        [SerializeField]
        private GameObject[] listStar;
        [SerializeField]
        private GameObject lockObj;
        [SerializeField]
        private Button btnLevel;

        private LevelModel curLevel;
        private LevelSaveModel curLevelSave;
        private LevelListController levelList;

        public void SetLevelData(LevelModel _level, LevelSaveModel _levelSave, int _numbStar, bool _isLock, LevelListController _levelList)
        {
            curLevel = _level;
            curLevelSave = _levelSave;
            levelList = _levelList;
            lblLevel.text = "Level " + _level.id;
            for (int i = 0; i < listStar.Length; i++)
            {
                // Stars light from the first: with 2 stars and three star objects, indices 0 and 1
                // show and index 2 hides.
                listStar[i].SetActive(i < _numbStar);
            }
            lockObj.SetActive(_isLock);
            btnLevel.interactable = !_isLock;
            // Cells are refilled on every list reload, so the old listener is dropped first;
            // otherwise one press would call SelectLevel once per fill.
            btnLevel.onClick.RemoveAllListeners();
            btnLevel.onClick.AddListener(SelectLevel);
        }

        public void SelectLevel()
        {
            levelList.ShowLevelDetail(curLevel, curLevelSave);
        }
    }
}
