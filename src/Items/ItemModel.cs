/*
 * Each GetItem... getter passes one base stat, its matching lvUp increment and a level to AtLevel.
 * The stat grows linearly from its level-1 value. The getters use the level given as their
 * argument, not the level field. level, numb, equip and counterID describe one owned copy.
 */
using System;

namespace solrezo.Items
{
    /// <summary>
    /// An item from the item catalogue (weapon, armor, artifact or material), or one owned copy of
    /// it with its level, count, equip flag and counterID.
    /// </summary>
    [Serializable]
    public class ItemModel
    {
        public int itemID;
        public string itemName;
        public string description;
        public ItemType itemType;
        public GameItemsType gameItemType;
        public string spritePath;
        /// <summary>
        /// A copy with no stored level starts at level 1, the level at which the base stats apply
        /// unchanged.
        /// </summary>
        public int level = 1;
        public int maxLevel;
        public int numb;
        public int equip;
        public int counterID;

        /// <summary>
        /// These are the base stats at level 1; each is paired with the lvUp field in the same
        /// position in the block below.
        /// </summary>
        public float damage;
        public float armorBulf;
        public float atkRate;
        public float crit;
        public float bloodBulf;
        public float inreaseDamage;
        public float armorBulfPecent;
        public float atkRateBulfPecent;
        public float bloodBulfPecent;
        public float regainBulf;
        public float slow;
        public float stun;
        public float fallBack;
        public float dpsDamage;

        /// <summary>
        /// These are the amounts added for each level above 1, in the same order as the base stats.
        /// </summary>
        public float lvUpDamage;
        public float lvUpArmorBulf;
        public float lvUpAtkRate;
        public float lvUpCrit;
        public float lvUpBloodBulf;
        public float lvUpInCreaseDamage;
        public float lvUpArmorBulfPecent;
        public float lvUpAtkRateBulfPecent;
        public float lvUpBloodBulfPecent;
        public float lvUpRegainBulf;
        public float lvUpSlow;
        public float lvUpStun;
        public float lvUpFallBack;
        public float lvUpDpsDamage;

        /// <summary>
        /// Damage 10 with lvUpDamage 2 at level 5 gives 10 + 4 × 2 = 18. Level 1, 0 or any negative
        /// level gives the base 10, because the level is raised to 1 first.
        /// </summary>
        private static float AtLevel(float value, float perLevel, int itemLevel)
        {
            return value + (Math.Max(itemLevel, 1) - 1) * perLevel;
        }

        public float GetItemDamage(int itemLevel)
        {
            return AtLevel(damage, lvUpDamage, itemLevel);
        }

        public float GetItemArmorBulf(int itemLevel)
        {
            return AtLevel(armorBulf, lvUpArmorBulf, itemLevel);
        }

        public float GetItemAtkRate(int itemLevel)
        {
            return AtLevel(atkRate, lvUpAtkRate, itemLevel);
        }

        public float GetItemCrit(int itemLevel)
        {
            return AtLevel(crit, lvUpCrit, itemLevel);
        }

        public float GetItemBloodBulf(int itemLevel)
        {
            return AtLevel(bloodBulf, lvUpBloodBulf, itemLevel);
        }

        public float GetItemDamagePecentBulf(int itemLevel)
        {
            // This getter reads inreaseDamage and lvUpInCreaseDamage.
            return AtLevel(inreaseDamage, lvUpInCreaseDamage, itemLevel);
        }

        public float GetItemArmorBulfPecent(int itemLevel)
        {
            return AtLevel(armorBulfPecent, lvUpArmorBulfPecent, itemLevel);
        }

        public float GetItemAtkRatePecentBulf(int itemLevel)
        {
            return AtLevel(atkRateBulfPecent, lvUpAtkRateBulfPecent, itemLevel);
        }

        public float GetItemBloodBulfPecent(int itemLevel)
        {
            return AtLevel(bloodBulfPecent, lvUpBloodBulfPecent, itemLevel);
        }

        public float GetItemRegain(int itemLevel)
        {
            return AtLevel(regainBulf, lvUpRegainBulf, itemLevel);
        }

        public float GetItemSlow(int itemLevel)
        {
            return AtLevel(slow, lvUpSlow, itemLevel);
        }

        public float GetItemStun(int itemLevel)
        {
            return AtLevel(stun, lvUpStun, itemLevel);
        }

        /// <summary>
        /// This getter reads fallBack and lvUpFallBack.
        /// </summary>
        public float GetItemFailBack(int itemLevel)
        {
            return AtLevel(fallBack, lvUpFallBack, itemLevel);
        }

        public float GetItemDps(int itemLevel)
        {
            // dpsDamage 3 with lvUpDpsDamage 0.5 at level 3 gives 3 + 2 × 0.5 = 4.
            return AtLevel(dpsDamage, lvUpDpsDamage, itemLevel);
        }
    }
}
