/*
 * Fills the item popup from an item and the hero on the current page, which is null outside the
 * heroes tab. SetItemData chooses the visible buttons from the item's state. The handlers pass
 * equip and unequip on to ListHeroesController, sell one piece through the game item and player
 * managers, or stack the map collect popup above this one. The popup stays bound to the last item
 * given, so its buttons act on that item until SetItemData is called again.
 */
using solrezo.DataManager;
using solrezo.Items;
using solrezo.UI;
using Solrezo.Base.Extensions;
using Solrezo.DK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// Item popup: the item's stats and rarity, with equip or unequip for the hero on the current
    /// page, selling one piece of an unequipped item for its rarity price, and for a material the
    /// levels that drop it.
    /// </summary>
    public class PopupItemsController : MonoBehaviour
    {
        [SerializeField] private GameItemDetail itemDetail;
        [SerializeField] private GameItemTypeUI itemRarity;
        [SerializeField] private Image imgItem;
        [SerializeField] private Text lblLevel;
        [SerializeField] private Text lblNumb;
        [SerializeField] private Text lblSellPrice;
        [SerializeField] private Button btnEquip;
        [SerializeField] private Button btnUnEquip;
        [SerializeField] private Button btnSell;
        [SerializeField] private Button btnMapCollect;

        private ItemModel curItem;
        private HeroUIController curHero;

        private void Awake()
        {
            btnEquip.onClick.AddListener(EquipItem);
            btnUnEquip.onClick.AddListener(UnEquipItem);
            btnSell.onClick.AddListener(SellItem);
            // This is a lambda, so it reads curItem when pressed and uses the item set last.
            btnMapCollect.onClick.AddListener(() => GamePopupController.GetInstance().ShowPopupMapCollect(curItem));
        }

        public void SetItemData(ItemModel item, HeroUIController hero)
        {
            curItem = item;
            curHero = hero;
            itemDetail.SetItemDetail(item, GetHeroItem(item));
            itemRarity.SetItemType(item.gameItemType);
            imgItem.sprite = Resources.Load<Sprite>(item.spritePath.RemoveRedundantResourceLink());
            lblLevel.text = "Lv " + item.level;
            lblNumb.text = item.numb.ToString();
            // The sell price depends only on the item's rarity, not on its level or count.
            lblSellPrice.text = GameDataManager.GetInstance().GetMaterialPrice(item.gameItemType).ToString();

            bool equipped = item.equip != 0;
            bool wearable = item.itemType != ItemType.Material;
            // Equip needs a hero, a non-material and an unequipped item; unequip needs a hero and
            // an equipped item; sell needs an unequipped item; map collect needs a material. For
            // example, an unequipped material with no hero shows only sell and map collect.
            btnEquip.gameObject.SetActive(hero != null && wearable && !equipped);
            btnUnEquip.gameObject.SetActive(hero != null && equipped);
            btnSell.gameObject.SetActive(!equipped);
            btnMapCollect.gameObject.SetActive(!wearable);
        }

        /// <summary>
        /// The item the hero wears in the same slot, shown for comparison; null if none.
        /// </summary>
        private ItemModel GetHeroItem(ItemModel item)
        {
            if (curHero == null)
            {
                return null;
            }
            // Materials and any other item type fall through to null, so the detail shows no
            // comparison.
            switch (item.itemType)
            {
                case ItemType.Weapon:
                    return curHero.GetCurWeapon().GetItemEquip();
                case ItemType.Armor:
                    return curHero.GetCurArmor().GetItemEquip();
                case ItemType.Artifact:
                    return curHero.GetCurArtifact().GetItemEquip();
            }
            return null;
        }

        public void EquipItem()
        {
            ListHeroesController.Instance.EquipItem(curItem);
        }

        public void UnEquipItem()
        {
            ListHeroesController.Instance.UnEquipItem(curItem);
            GamePopupController.GetInstance().ClosePopup();
        }

        /// <summary>
        /// Sells one piece: the count goes down and the coins are credited and saved. The popup
        /// closes when none is left.
        /// </summary>
        public void SellItem()
        {
            // This is checked here as well as by hiding the button, so an equipped item or an
            // empty stack earns no coins.
            if (curItem.equip != 0 || curItem.numb <= 0)
            {
                return;
            }
            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            player.IncreaseMoney(GameDataManager.GetInstance().GetMaterialPrice(curItem.gameItemType), CurrencyDestination.SellItem);
            GameItemManager.GetInstance().SellItem(curItem, 1);
            PlayerManager.GetInstance().SavePlayerData();
            if (PlayerController.Instance != null)
            {
                PlayerController.Instance.UpdatePlayerData();
            }
            SoundManager.GetInstance().PlaySound(SoundManager.Sell, 1);
            // The count is read again after the sale: at zero or below the popup closes, and
            // otherwise the label shows what is left.
            if (curItem.numb <= 0)
            {
                GamePopupController.GetInstance().ClosePopup();
            }
            else
            {
                lblNumb.text = curItem.numb.ToString();
            }
        }
    }
}
