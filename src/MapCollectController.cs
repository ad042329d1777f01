/*
 * Lists the saved levels that can drop a given item. SetItemId hides every cell and walks the
 * saved levels in order, looking up each one's level data. It fills the next free cell with that
 * level's first bonus material whose id matches the item.
 */
using solrezo.DataManager;
using solrezo.Items;
using solrezo.model;
using UnityEngine;

public class MapCollectController : MonoBehaviour
{
    [SerializeField] private MapCollectCell[] listCollectCell;

    private ItemModel curItemModel;
    private ListLevelSave _listLevelSave;

    public void SetItemId(ItemModel _items)
    { 
        _listLevelSave = GameDataManager.GetInstance()._listLevelSave;
        for (int j = 0; j < listCollectCell.Length; j++)
        {
            // Clears rows left over from an earlier call before any are refilled.
            listCollectCell[j].gameObject.SetActive(false);
        }
        curItemModel = _items;
        int cell = 0;
        for (int i = 0; i < _listLevelSave.listLevelSaveModel.Count; i++)
        {
            LevelSaveModel data = _listLevelSave.listLevelSaveModel[i];
            LevelModel levelData = MapManager.GetInstance().GetLevel(data);
            for (int k = 0; k < levelData.listBonusMaterial.Count; k++)
            {
                BonusMaterial _material = levelData.listBonusMaterial[k]; 
                if (_material.materialId == _items.itemID)
                {
                    // The cell index is the number of matches so far. Levels past the number of
                    // cells are not shown.
                    if (listCollectCell.Length <= cell)
                    {
                        // This exits only the material loop; later levels still reach this check
                        // and are skipped the same way.
                        break;
                    }
                    listCollectCell[cell].gameObject.SetActive(true);
                    listCollectCell[cell].SetLevelData(levelData,_material);
                    cell++;
                    // Stops at the first matching material, so each level fills at most one cell.
                    break;
                }                
            }
        }
    }
}
