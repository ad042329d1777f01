using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.DK.Hero
{
    /// <summary>
    /// Weapon shown in a hero figure's hand: an equipped item's sprite, or the hero's default
    /// weapon.
    /// </summary>
    public class HeroWeaponManager : MonoBehaviour
    {
        [SerializeField] private Image _weapon;
        [SerializeField] private Sprite _defaultWeapon;

        public void Equip(EquipAsset asset)
        {
            _weapon.sprite = asset.sprite;
        }

        public void EquipDefault()
        {
            _weapon.sprite = _defaultWeapon;
        }
    }
}
