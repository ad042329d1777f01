/*
 * Routes equip changes to the per-type item list views so the visible inventory matches what
 * heroes wear. Each Equip method adds the previously worn item back to its list and removes the
 * newly worn one. ReloadItemList rebuilds all four lists, each only if it is currently enabled.
 */
using UnityEngine;
using solrezo.Items;

namespace solrezo.BaseController
{
    public class ListItemTabController : MonoBehaviour
    {
        public static ListItemTabController instance;
        [SerializeField] private ListItemUIController listItemWeapon;
        [SerializeField] private ListItemUIController listItemArmor;
        [SerializeField] private ListItemUIController listItemArtifact;
        [SerializeField] private ListItemUIController listItemMetarial;

        // Start is called before the first frame update
        void Start()
        {
            // Assigned in Start, so it is null before the first frame; if there are several
            // instances, the last one to start wins.
            instance = this;
        }

        public void EquipItemWeapon(ItemModel equipItem, ItemModel curItem)
        {
            // Both calls ignore null, so unequipping passes null to only add back, and filling an
            // empty slot passes null curItem to only remove.
            listItemWeapon.AddNewItem(curItem);
            listItemWeapon.RemoveItem(equipItem);
        }

        public void EquipItemArmor(ItemModel equipItem, ItemModel curItem)
        {
            listItemArmor.AddNewItem(curItem);
            listItemArmor.RemoveItem(equipItem);
        }

        public void EquipItemArtifact(ItemModel equipItem, ItemModel curItem)
        {
            listItemArtifact.AddNewItem(curItem);
            listItemArtifact.RemoveItem(equipItem);
        }

        public void ReloadItemList()
        {
            listItemWeapon.ReloadListItem();
            listItemArmor.ReloadListItem();
            listItemArtifact.ReloadListItem();
            listItemMetarial.ReloadListItem();
        }
    }
}
