using solrezo.Items;
using Solrezo.Base.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// One equipment slot (weapon, armor or artifact) of a hero page: holds the equipped item and
    /// shows its icon and level, or the empty slot. Tapping a filled slot opens the item popup.
    /// </summary>
    public class ItemEquipController : MonoBehaviour
    {
        [SerializeField] private Image imgItem;
        [SerializeField] private Text lblLevel;
        [SerializeField] private GameObject emptyObj;

        private ItemModel curItem;

        public ItemModel GetItemEquip()
        {
            return curItem;
        }

        /// <summary>
        /// Puts the item in the slot (null empties it) with the equip sound; the list, the save
        /// and the hero stats are updated by ListHeroesController.
        /// </summary>
        public void EquipItem(ItemModel item)
        {
            curItem = item;
            ReloadItemData();
            if (item != null)
            {
                SoundManager.GetInstance().PlaySound(SoundManager.Equip_sfx, 1);
            }
        }

        /// <summary>
        /// Fills the slot when a hero page is loaded, without the sound.
        /// </summary>
        public void EquipItem2(ItemModel item)
        {
            curItem = item;
            ReloadItemData();
        }

        /// <summary>
        /// Clears what the slot shows; the held item stays and ReloadItemData shows it again.
        /// </summary>
        public void ResetItem()
        {
            imgItem.gameObject.SetActive(false);
            lblLevel.text = "";
            emptyObj.SetActive(true);
        }

        public void ReloadItemData()
        {
            if (curItem == null)
            {
                ResetItem();
                return;
            }
            imgItem.gameObject.SetActive(true);
            imgItem.sprite = Resources.Load<Sprite>(curItem.spritePath.RemoveRedundantResourceLink());
            lblLevel.text = "Lv " + curItem.level;
            emptyObj.SetActive(false);
        }

        public void SelectItem()
        {
            if (curItem != null && ListHeroesController.Instance != null)
            {
                ListHeroesController.Instance.SelectItem(curItem);
            }
        }
    }
}
