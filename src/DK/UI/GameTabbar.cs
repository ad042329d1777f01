using solrezo.BaseController;
using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.DK.UI
{
    /// <summary>
    /// Home tab bar: a button per tab opens it, and the current tab's button is shown pressed
    /// (not interactable). It follows HomeController's current tab however the tab was chosen.
    /// </summary>
    public class GameTabbar : MonoBehaviour
    {
        /// <summary>
        /// HomeController.ShowTab(int) casts its index to this enum, so the order is fixed.
        /// </summary>
        public enum Tabbar
        {
            Shop = 0,
            Craft = 1,
            Fight = 2,
            Heroes = 3,
            Upgrade = 4,
        }

        /// <summary>
        /// Tabbar value of each HomeController.HomeTab, by HomeTab's int value.
        /// </summary>
        public static readonly Tabbar[] TabOfHomeTab = { Tabbar.Heroes, Tabbar.Craft, Tabbar.Fight, Tabbar.Shop, Tabbar.Upgrade };

        [SerializeField] private Button _btnShop, _btnCraft, _btnFight, _btnHeroes, _btnUpgrade;

        private Button[] _tabButtons;
        private Tabbar _curTab;
        private bool _shown;

        private void Awake()
        {
            _tabButtons = new Button[] { _btnShop, _btnCraft, _btnFight, _btnHeroes, _btnUpgrade };
            for (int i = 0; i < _tabButtons.Length; i++)
            {
                Tabbar tab = (Tabbar)i;
                _tabButtons[i].onClick.AddListener(() => HomeController.GetInstance().ShowTab(tab, true));
            }
        }

        private void Update()
        {
            HomeController home = HomeController.GetInstance();
            if (home == null)
            {
                return;
            }
            Tabbar tab = TabOfHomeTab[(int)home.curHomeTab];
            if (!_shown || tab != _curTab)
            {
                ChangeTab(tab);
            }
        }

        public void ChangeTab(Tabbar tab)
        {
            _curTab = tab;
            _shown = true;
            for (int i = 0; i < _tabButtons.Length; i++)
            {
                _tabButtons[i].interactable = i != (int)tab;
            }
        }
    }
}
