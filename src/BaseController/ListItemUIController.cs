/*
 * Shows one item category's unequipped, in-stock items as cells under listItemUI, keyed by
 * counterID so that each item keeps one cell across refreshes. The serialized itemType picks which
 * player item list LoadListItem reads. Loading happens on enable, or through ReloadListItem while
 * enabled. AddNewItem and RemoveItem change cells directly and are ignored while disabled, so the
 * next enable's load brings the view back in line.
 */
using System.Collections.Generic;
using UnityEngine;
using solrezo.Items;
using solrezo.DataManager;
using solrezo.SkillsTalent;
using solrezo.Character;
using solrezo.TalentTrees;

namespace solrezo.BaseController
{
    public class ListItemUIController : MonoBehaviour
    {
        [SerializeField] public GameObject listItemUI;
        [SerializeField] private GameObject itemPrefabs;
        [SerializeField] private ItemType itemType;
        
        private List<ItemModel> listItemModel = new List<ItemModel>();
        /// <summary>
        /// counterID to cell; entries can point to destroyed objects, which LoadListItem removes
        /// when it meets them.
        /// </summary>
        private Dictionary<int, GameObject> listItemsCell = new Dictionary<int, GameObject>();
        /// <summary>
        /// Mirrors the enabled state; it gates ReloadListItem, AddNewItem and RemoveItem but not
        /// LoadListItem itself.
        /// </summary>
        private bool isActive = false;

        private void OnEnable()
        {
            LoadListItem();
            isActive = true;
        }

        private void OnDisable()
        {
            isActive = false;
        }

        public void ReloadListItem()
        {
            if (isActive)
            {
                LoadListItem();
            }
        }

        private void LoadListItem()
        {
            // GetListItemModel

            switch (itemType)
            {
                case ItemType.Weapon:
                    // Holds the player data list itself, which GetListItem hands out.
                    listItemModel = GameDataManager.GetInstance().playerData.listItemWeapontModel.listItemModel;
                    break;
                case ItemType.Armor:
                    listItemModel = GameDataManager.GetInstance().playerData.listItemArmorModel.listItemModel;
                    break;
                case ItemType.Artifact:
                    listItemModel = GameDataManager.GetInstance().playerData.listItemArtifactModel.listItemModel;
                    break;
                case ItemType.Material:
                    listItemModel = GameDataManager.GetInstance().playerData.listItemMaterialModel.listItemModel;
                    break;
            }

            for (int i = 0; i < listItemModel.Count; i++)
            {
                // Example: numb 3 with equip 0 is shown; numb 0, or any nonzero equip, hides the
                // item's cell.
                if (listItemModel[i].equip == 0 && listItemModel[i].numb > 0)
                {
                    GameObject cell;
                    if (listItemsCell.ContainsKey(listItemModel[i].counterID))
                    {
                        // A reused cell may have been hidden while its item was equipped.
                        cell = listItemsCell[listItemModel[i].counterID];
                        cell.SetActive(true);
                    }
                    else
                    {
                        cell = GameObject.Instantiate(itemPrefabs);
                        cell.transform.SetParent(listItemUI.transform);
                        // Keeps the prefab's x and y and sets z to 1.
                        cell.transform.localPosition = new Vector3(cell.transform.localPosition.x, cell.transform.localPosition.y, 1);
                        cell.transform.localScale = new Vector3(1, 1, 1);
                        listItemsCell[listItemModel[i].counterID] = cell;
                    }
                    cell.GetComponent<ItemUI>().SetItemData(listItemModel[i]);
                    // The rotation is reset on both new and reused cells.
                    cell.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
                else
                {
                    if (listItemsCell.ContainsKey(listItemModel[i].counterID))
                    {
                        GameObject cell = listItemsCell[listItemModel[i].counterID];
                        // Unity's == treats a destroyed object as null, so a cell destroyed by
                        // AddNewItem or RemoveItem is dropped from the dictionary instead of being
                        // touched.
                        if (cell != null)
                        {
                            cell.SetActive(false);
                        }
                        else
                        {
                            // Next time this item qualifies, a fresh cell is created for it.
                            listItemsCell.Remove(listItemModel[i].counterID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty until the first load, then the live player list for this category.
        /// </summary>
        public List<ItemModel> GetListItem()
        {
            return listItemModel;
        }

        public Dictionary<int, GameObject> GetListItemCell()
        {
            return listItemsCell;
        }

        /// <summary>
        /// Always makes a new cell; a cell that counterID already has is destroyed first.
        /// </summary>
        public void AddNewItem(ItemModel _item)
        {
            if (_item != null && isActive)
            {
                // An item with no stock gets no cell.
                if (_item.numb <= 0)
                {
                    return;
                }
                if (listItemsCell.ContainsKey(_item.counterID))
                {
                    // Destroy takes effect at the end of the frame; the new cell replaces the
                    // dictionary entry right away.
                    Destroy(listItemsCell[_item.counterID]);
                }
                GameObject cell = GameObject.Instantiate(itemPrefabs);
                cell.transform.SetParent(listItemUI.transform);
                cell.transform.localPosition = new Vector3(cell.transform.localPosition.x, cell.transform.localPosition.y, 1);
                cell.transform.localScale = new Vector3(1, 1, 1);

                cell.GetComponent<ItemUI>().SetItemData(_item);
                listItemsCell[_item.counterID] = cell;
            }
        }
        
        public void RemoveItem(ItemModel _item)
        {
            if (_item != null && isActive)
            {
                // Removing the entry here, and not only destroying the cell, lets a later
                // AddNewItem or load create a new cell.
                if(listItemsCell.ContainsKey(_item.counterID))
                {
                    Destroy(listItemsCell[_item.counterID]);
                    listItemsCell.Remove(_item.counterID);
                }
            }
        }

    }
}
