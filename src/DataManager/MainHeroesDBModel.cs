using solrezo.Character;
using solrezo.Items;

namespace solrezo.DataManager
{
    /// <summary>
    /// Saved row of an owned main hero: level, evolution stage, skill levels and the counterIDs of
    /// its equipped weapon, armor and artifact (0 = none).
    /// </summary>
    public class MainHeroesDBModel
    {
        [PrimaryKey]
        public int charID { get; set; }
        public int level { get; set; }
        public int evolutionLevel { get; set; }
        public int skill1Level { get; set; }
        public int skill2Level { get; set; }
        public int skill3Level { get; set; }
        public int itemWeapon { get; set; }
        public int itemArmor { get; set; }
        public int itemArtifact { get; set; }

        /// <summary>
        /// Copies the hero's first three skill levels into this row.
        /// </summary>
        public void SetListSkill(CharacterModel hero)
        {
            skill1Level = SkillLevel(hero, 0);
            skill2Level = SkillLevel(hero, 1);
            skill3Level = SkillLevel(hero, 2);
        }

        /// <summary>
        /// Writes this row's skill levels onto the hero's first three skills.
        /// </summary>
        public void GetListSkill(CharacterModel hero)
        {
            int[] levels = { skill1Level, skill2Level, skill3Level };
            for (int i = 0; i < levels.Length && i < hero.skillList.Count; i++)
            {
                hero.skillList[i].level = levels[i] < 1 ? 1 : levels[i];
            }
        }

        private static int SkillLevel(CharacterModel hero, int index)
        {
            return index < hero.skillList.Count && hero.skillList[index].level > 0 ? hero.skillList[index].level : 1;
        }

        /// <summary>
        /// Puts the new item in its slot and takes the old one out (either may be null), and saves
        /// the hero and both item rows.
        /// </summary>
        public void EquipItem(ItemModel newItem, ItemModel oldItem)
        {
            if (oldItem != null)
            {
                UnEquipItem(oldItem);
            }
            if (newItem == null)
            {
                return;
            }
            SetSlot(newItem.itemType, newItem.counterID);
            newItem.equip = charID;
            SaveItemRow(newItem);
            PlayerManager.GetInstance().SaveMainHeroes(this);
        }

        public void UnEquipItem(ItemModel item)
        {
            if (Slot(item.itemType) == item.counterID)
            {
                SetSlot(item.itemType, 0);
            }
            item.equip = 0;
            SaveItemRow(item);
            PlayerManager.GetInstance().SaveMainHeroes(this);
        }

        private int Slot(ItemType type)
        {
            return type == ItemType.Weapon ? itemWeapon : type == ItemType.Armor ? itemArmor : type == ItemType.Artifact ? itemArtifact : 0;
        }

        private void SetSlot(ItemType type, int counterID)
        {
            switch (type)
            {
                case ItemType.Weapon:
                    itemWeapon = counterID;
                    break;
                case ItemType.Armor:
                    itemArmor = counterID;
                    break;
                case ItemType.Artifact:
                    itemArtifact = counterID;
                    break;
            }
        }

        private static void SaveItemRow(ItemModel item)
        {
            if (GameDataManager.GetInstance().playerData.listAllItemsDB.TryGetValue(item.counterID, out ItemsDBModel row))
            {
                row.equip = item.equip;
                PlayerManager.GetInstance().SaveItems(row);
            }
        }
    }
}
