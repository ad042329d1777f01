using solrezo.Items;
using Solrezo.Base.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// Inventory cell: icon, level and count of one owned item. Tapping it opens the item popup,
    /// for the hero on the current page when the heroes tab is shown.
    /// </summary>
    public class ItemUI : MonoBehaviour
    {
        [SerializeField] private Image imgItem;
        [SerializeField] private Text lblLevel;
        [SerializeField] private Text lblNumb;
        [SerializeField] private Button btnItem;

        private ItemModel curItem;

        private void Awake()
        {
            btnItem.onClick.AddListener(SelectItem);
        }

        public void SetItemData(ItemModel item)
        {
            curItem = item;
            imgItem.sprite = Resources.Load<Sprite>(item.spritePath.RemoveRedundantResourceLink());
            lblLevel.text = "Lv " + item.level;
            lblNumb.text = item.numb.ToString();
        }

        public void SelectItem()
        {
            ListHeroesController heroes = ListHeroesController.Instance;
            if (heroes != null && heroes.gameObject.activeInHierarchy)
            {
                heroes.SelectItem(curItem);
            }
            else
            {
                GamePopupController.GetInstance().SelectItem(curItem, null);
            }
        }
    }
}
