using Solrezo.DK.UI;
using UnityEngine;

namespace Solrezo.Base
{
    /// <summary>
    /// Home background: shows the one picture that belongs to the current tab.
    /// </summary>
    public class HomeCanvasBackground : MonoBehaviour
    {
        [SerializeField] private GameObject _bgShop, _bgCraft, _bgFight, _bgHeroes, _bgUpgrade;

        public void UpdateBackground(GameTabbar.Tabbar tab)
        {
            _bgShop.SetActive(tab == GameTabbar.Tabbar.Shop);
            _bgCraft.SetActive(tab == GameTabbar.Tabbar.Craft);
            _bgFight.SetActive(tab == GameTabbar.Tabbar.Fight);
            _bgHeroes.SetActive(tab == GameTabbar.Tabbar.Heroes);
            _bgUpgrade.SetActive(tab == GameTabbar.Tabbar.Upgrade);
        }
    }
}
