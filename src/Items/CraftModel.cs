using System.Collections.Generic;

namespace solrezo.Items
{
    /// <summary>
    /// A crafting recipe: the item it makes, the materials and coins it takes, and how many copies
    /// of the recipe the player holds.
    /// </summary>
    public class CraftModel
    {
        public int craftId;
        public string name;
        public int itemID;
        public GameItemsType gameItemType;
        public int coinCraft;
        public List<CraftMaterial> listMaterial = new List<CraftMaterial>();
        public bool isHave;
        public int numbCraft;
    }
}
