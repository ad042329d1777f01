/*
 * Rebuilds the fight tab's level list each time it is enabled, from the saved levels whose zone is
 * the player's current zone. Cells are pooled: existing ones are refilled in order, a new one is
 * instantiated only when the zone has more levels than cells, and the cells left over are hidden.
 * A pressed cell calls back into ShowLevelDetail, which opens and fills the raid level panel.
 */
using System.Collections.Generic;
using solrezo.DataManager;
using solrezo.model;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// Fight tab level list: one cell per level of the player's zone, with its stars and locked
    /// when its previous level is not cleared; a cell opens the level's detail.
    /// </summary>
    public class LevelListController : MonoBehaviour
    {
        [SerializeField]
        private Transform listLevel;
        [SerializeField]
        private GameObject levelCellPrefab;
        [SerializeField]
        private RaidLevelController raidLevelController;

        private List<LevelCellUI> listLevelCell = new List<LevelCellUI>();

        private void OnEnable()
        {
            ReloadListLevel();
        }

        public void ReloadListLevel()
        {
            PlayerDataModel _player = GameDataManager.GetInstance().playerData._playerdata;
            int _numbShown = 0;
            foreach (LevelSaveModel _levelSave in GameDataManager.GetInstance()._listLevelSave.listLevelSaveModel)
            {
                if (_levelSave.zoneID != _player.zoneID)
                {
                    continue;
                }
                LevelModel _level = MapManager.GetInstance().GetLevel(_levelSave);
                GameStageDBModel _stage = GameStageManager.GetInstance().GetGameStage(_level.zoneId, _level.id);
                // Stars come from the hardest mode cleared: hard gives 3, else normal gives 2,
                // else easy gives 1, else 0. For example, easy and normal cleared without hard
                // gives 2.
                int _numbStar = _stage.hardMode == 1 ? 3 : _stage.normalMode == 1 ? 2 : _stage.easyMode == 1 ? 1 : 0;
                if (_numbShown >= listLevelCell.Count)
                {
                    listLevelCell.Add(Instantiate(levelCellPrefab, listLevel).GetComponent<LevelCellUI>());
                }
                LevelCellUI _cell = listLevelCell[_numbShown++];
                _cell.gameObject.SetActive(true);
                // A level is locked when its id is more than one past the player's stageID: with
                // stageID 4, level 5 is open and level 6 is locked.
                _cell.SetLevelData(_level, _levelSave, _numbStar, _level.id > _player.stageID + 1, this);
            }
            for (int i = _numbShown; i < listLevelCell.Count; i++)
            {
                listLevelCell[i].gameObject.SetActive(false);
            }
        }

        public void ShowLevelDetail(LevelModel _level, LevelSaveModel _levelSave)
        {
            raidLevelController.gameObject.SetActive(true);
            raidLevelController.SetLevelData(_level, _levelSave);
        }
    }
}
