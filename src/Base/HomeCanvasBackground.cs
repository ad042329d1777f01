using solrezo.BaseController;
using Solrezo.DK.UI;
using UnityEngine;

namespace Solrezo.Base
{
    /// <summary>
    /// Home background: shows the one picture that belongs to the current tab, and follows
    /// HomeController's current tab however the tab was chosen.
    /// </summary>
    public class HomeCanvasBackground : MonoBehaviour
    {
        [SerializeField] private GameObject _bgShop, _bgCraft, _bgFight, _bgHeroes, _bgUpgrade;

        private GameTabbar.Tabbar? _curTab;

        private void Update()
        {
            HomeController home = HomeController.GetInstance();
            if (home == null)
            {
                return;
            }
            GameTabbar.Tabbar tab = GameTabbar.TabOfHomeTab[(int)home.curHomeTab];
            if (tab != _curTab)
            {
                UpdateBackground(tab);
            }
        }

        public void UpdateBackground(GameTabbar.Tabbar tab)
        {
            _curTab = tab;
            _bgShop.SetActive(tab == GameTabbar.Tabbar.Shop);
            _bgCraft.SetActive(tab == GameTabbar.Tabbar.Craft);
            _bgFight.SetActive(tab == GameTabbar.Tabbar.Fight);
            _bgHeroes.SetActive(tab == GameTabbar.Tabbar.Heroes);
            _bgUpgrade.SetActive(tab == GameTabbar.Tabbar.Upgrade);
        }
    }
}
