/*
 * Fills a fixed set of stat rows for an item's detail view. SetItemDetail computes each stat at
 * the item's current level, with its per-level increase, into two dictionaries keyed by the row
 * label. It puts the item's main stat in row 0 according to item type. It then fills the next rows
 * with the other stats that are above zero and hides any rows left over.
 */
using System;
using System.Collections.Generic;
using solrezo.Items;

using DaftAppleGames.Darktonic.Core;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.UI {
    public class GameItemDetail : MonoBehaviour {

        #region member
        [SerializeField]
        ItemLineUI[] listItemLineUI;
        ItemModel curItem;

        #endregion

        public void SetItemDetail(ItemModel _items, ItemModel _itemCompare)
        {
            curItem = _items;
            // Both dictionaries get the same keys, so any label read from _dicInfo can also be
            // looked up in _dicLvInfo.
            Dictionary<string, float> _dicInfo = new Dictionary<string, float>();
            Dictionary<string, float> _dicLvInfo = new Dictionary<string, float>();
            _dicInfo["Damage"] = curItem.GetItemDamage(curItem.level);
            _dicLvInfo["Damage"] = curItem.lvUpDamage;
            _dicInfo["Armor"] = curItem.GetItemArmorBulf(curItem.level);
            _dicLvInfo["Armor"] = curItem.lvUpArmorBulf;
            _dicInfo["Rate"] = curItem.GetItemAtkRate(curItem.level);
            _dicLvInfo["Rate"] = curItem.lvUpAtkRate;
            _dicInfo["Crit"] = curItem.GetItemCrit(curItem.level);
            _dicLvInfo["Crit"] = curItem.lvUpCrit;
            _dicInfo["Blood"] = curItem.GetItemBloodBulf(curItem.level);
            _dicLvInfo["Blood"] = curItem.lvUpBloodBulf;
            _dicInfo["Damage (%)"] = curItem.GetItemDamagePecentBulf(curItem.level);
            _dicLvInfo["Damage (%)"] = curItem.lvUpInCreaseDamage;
            _dicInfo["Armor (%)"] = curItem.GetItemArmorBulfPecent(curItem.level);
            _dicLvInfo["Armor (%)"] = curItem.lvUpArmorBulfPecent;
            _dicInfo["Rate (%)"] = curItem.GetItemAtkRatePecentBulf(curItem.level);
            _dicLvInfo["Rate (%)"] = curItem.lvUpAtkRateBulfPecent;
            _dicInfo["Blood (%)"] = curItem.GetItemBloodBulfPecent(curItem.level);
            _dicLvInfo["Blood (%)"] = curItem.lvUpBloodBulfPecent;
            _dicInfo["Regain (%)"] = curItem.GetItemRegain(curItem.level);
            _dicLvInfo["Regain (%)"] = curItem.lvUpRegainBulf;
            _dicInfo["Slow (%)"] = curItem.GetItemSlow(curItem.level);
            _dicLvInfo["Slow (%)"] = curItem.lvUpSlow;
            _dicInfo["Stun (s)"] = curItem.GetItemStun(curItem.level);
            _dicLvInfo["Stun (s)"] = curItem.lvUpStun;
            _dicInfo["KnockBack "] = curItem.GetItemFailBack(curItem.level);
            _dicLvInfo["KnockBack "] = curItem.lvUpFallBack;

            _dicInfo["Dps "] = curItem.GetItemDps(curItem.level);
            _dicLvInfo["Dps "] = curItem.lvUpDpsDamage;
            string _mainTagBulf = "";
            // Line 0 is filled and shown only for Weapon, Armor and Artifact; for other types
            // _mainTagBulf stays empty and line 0 is hidden.
            switch (_items.itemType)
            {
                case ItemType.Weapon:
                    _mainTagBulf = "Damage";
                    listItemLineUI[0].SetItemLineData("Damage", curItem.GetItemDamage(curItem.level), _dicLvInfo[_mainTagBulf]);
                    break;
                case ItemType.Armor:
                    // Armor with zero flat armor shows Blood as its main stat instead.
                    if (curItem.GetItemArmorBulf(curItem.level) == 0)
                    {
                        _mainTagBulf = "Blood";
                        listItemLineUI[0].SetItemLineData("Blood", curItem.GetItemBloodBulf(curItem.level), _dicLvInfo[_mainTagBulf]);
                    }
                    else
                    {
                        _mainTagBulf = "Armor";
                        listItemLineUI[0].SetItemLineData("Armor", curItem.GetItemArmorBulf(curItem.level), _dicLvInfo[_mainTagBulf]);
                    }
                    break;
                case ItemType.Artifact:
                    // Artifacts use the first positive stat among Rate and Crit, in that order,
                    // and fall back to Damage.
                    if (curItem.GetItemAtkRate(curItem.level) > 0)
                    {
                        _mainTagBulf = "Rate";
                        listItemLineUI[0].SetItemLineData("Rate", curItem.GetItemAtkRate(curItem.level), _dicLvInfo[_mainTagBulf]);
                    }
                    else if (curItem.GetItemCrit(curItem.level) > 0)
                    {
                        _mainTagBulf = "Crit";
                        listItemLineUI[0].SetItemLineData("Crit", curItem.GetItemCrit(curItem.level), _dicLvInfo[_mainTagBulf]);
                    }
                    else
                    {
                        _mainTagBulf = "Damage";
                        listItemLineUI[0].SetItemLineData("Damage", curItem.GetItemDamage(curItem.level), _dicLvInfo[_mainTagBulf]);
                    }
                    break;
            }
            listItemLineUI[0].gameObject.SetActive(_mainTagBulf != "");
            int i = 1;
            // The main stat is skipped so it is not listed twice, and stats of zero or below are
            // left out.
            foreach (string key in _dicInfo.Keys)
            {
                // For example, a weapon with Damage 50, Crit 5 and every other stat 0 fills row 0
                // with Damage and row 1 with Crit, then hides rows 2 onward.
                if (!_mainTagBulf.Equals(key) && _dicInfo[key] > 0)
                {
                    listItemLineUI[i].SetItemLineData(key, _dicInfo[key], _dicLvInfo[key]);
                    listItemLineUI[i].gameObject.SetActive(true);
                    i++;
                    // Stops when the rows run out, so stats beyond the last row are not shown.
                    if (i >= listItemLineUI.Length)
                    {
                        break;
                    }
                }
            }
            // Hides the unused rows, including any left active by an item shown earlier.
            for (int j = i; j < listItemLineUI.Length; j++)
            {
                listItemLineUI[j].gameObject.SetActive(false);
            }
        }
    }
}
