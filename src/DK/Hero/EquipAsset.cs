using UnityEngine;

namespace Solrezo.DK.Hero
{
    /// <summary>
    /// A piece of equipment to draw on a hero figure: its kind and sprite.
    /// </summary>
    public class EquipAsset
    {
        public EquipType type;
        public Sprite sprite;

        public EquipAsset(EquipType type, Sprite sprite)
        {
            this.type = type;
            this.sprite = sprite;
        }
    }
}
