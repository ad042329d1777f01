using solrezo.ResourceObject;
using UnityEngine;

namespace solrezo.Character
{
    /// <summary>
    /// The Get methods scale a base value linearly by level: base + (level - 1) × per-level step.
    /// </summary>
    [SelectionBaseAttribute]
    public class SkillModel
    {
        public string name;
        public string description;
        public int skillID;
        public int level; //cấp độ skill
        public int maxLevel; //cấp độ tối đa
        public int goldUpgrade;
        public int gemUpgrade;
        public float damagePercentIncrease; //%sát thương tăng thêm
        public float atkRange;
        public float crit;
        public float coolDown;
        public float manaUsed;
        public float slow;
        public float stun;
        public float fallBack;
        public float duaration;
        public float dpsDamage;
        public float inreaseDamage; //%sát thương gây sát thương
        public float atkRate; //Tăng tần số đánh, Support by Tower(not enemy)
        public float armorBulf; //bufer[buff] giáp cho Shaman
        public float bloodBulf; //buffer[buff] máu cho Shaman
        public float regainBulf; //bufer[buff] lượng máu hồi  cho Shaman
        public float regainBulfPercent; //bufer[buff] %lượng máu hồi  cho Shaman
        public float critBuf;

        public float lvUpInCreaseDamage; // % sát thương tăng mỗi lần nâng cấp

        public float lvUpCoolDown; ////thời gian thu chiêu mỗi lần nâng cấp

        public float lvUpArmorBulf;
        public float lvUpBloodBulf;
        public float lvUpRegainBulf;
        public float lvUpRegainBulfPecent;
        public float lvUpCritBuf;
        public float lvUpDamage; //tăng thêm mỗi lần nâng cấp
        public float lvUpAtkRange; //tăng thêm mỗi lần nâng cấp
        public float lvUpAtkRate; //tăng thêm mỗi lần nâng cấp
        public float lvUpCritRate; //tăng thêm mỗi lần nâng cấp
        public float lvUpCrit; //tăng thêm mỗi lần nâng cấp
        public float lvUpTimeReload; //tăng thêm mỗi lần nâng cấp
        public float lvUpManaUsed; //tăng thêm mỗi lần nâng cấp
        public float lvUpSlow; //tăng thêm mỗi lần nâng cấp
        public float lvUpStun; //tăng thêm mỗi lần nâng cấp
        public float lvUpFallBack; //tăng thêm mỗi lần nâng cấp
        public float lvUpDpsDamage; //tăng thêm mỗi lần nâng cấp
        public float lvUpDuaration; //tăng thêm mỗi lần nâng cấp
        public string iconItem;

        public Sprite sprite;
        public string spritePath;
        public string prefabPath;
        public SkillKind Kind;
        public SkillType skillTypes;
        public DamageType damageType;
        public SkillTarget targetType;

        // mở khóa skill khi nâng cấp tướng
        public int characterLevel;

        public int characterEvolution;

        public float GetSkillDamage()
        {
            // Each getter also writes level back to 1 when it is below 1, so merely reading a
            // value changes the model.
            if (level < 1)
                level = 1;
            return damagePercentIncrease + (level - 1) * lvUpDamage;
        }

        public float GetSkillRange()
        {
            if (level < 1)
                level = 1;
            return atkRange + (level - 1) * lvUpAtkRange;
        }

        public float GetSkillCrit()
        {
            if (level < 1)
                level = 1;
            return crit + (level - 1) * lvUpCrit;
        }

        public float GetSkillCoolDown()
        {
            // Cooldown goes down with level; nothing here stops it from going negative.
            if (level < 1)
                level = 1;
            return coolDown - (level - 1) * lvUpCoolDown;
        }

        public float GetSkillSlow()
        {
            if (level < 1)
                level = 1;
            return slow + (level - 1) * lvUpSlow;
        }

        public float GetSkillStun()
        {
            if (level < 1)
                level = 1;
            return stun + (level - 1) * lvUpStun;
        }

        public float GetSkillRepel()
        {
            if (level < 1)
                level = 1;
            return fallBack + (level - 1) * lvUpFallBack;
        }

        public float GetSkillDuration()
        {
            if (level < 1)
                level = 1;
            // Example: duaration 6, lvUpDuaration 1 at level 3 gives 6 + 2 = 8.
            return duaration + (level - 1) * lvUpDuaration;
        }

        public float GetSkillDpsDamage()
        {
            if (level < 1)
                level = 1;
            return dpsDamage + (level - 1) * lvUpDpsDamage;
        }

        public float GetSkillDamageBulf()
        {
            if (level < 1)
                level = 1;
            return inreaseDamage + (level - 1) * lvUpInCreaseDamage;
        }

        public float GetSkillRateBulf()
        {
            if (level < 1)
                level = 1;
            return atkRate + (level - 1) * lvUpAtkRate;
        }

        public float GetSkillArmorBulf()
        {
            if (level < 1)
                level = 1;
            return armorBulf + (level - 1) * lvUpArmorBulf;
        }

        public float GetSkillBloodBulf()
        {
            if (level < 1)
                level = 1;
            return bloodBulf + (level - 1) * lvUpBloodBulf;
        }

        public float GetSkillRegainBulf()
        {
            if (level < 1)
                level = 1;
            return regainBulf + (level - 1) * lvUpRegainBulf;
        }

        public float GetSkillRegainBulfPecent()
        {
            if (level < 1)
                level = 1;
            return regainBulfPercent + (level - 1) * lvUpRegainBulfPecent;
        }

        public float GetSkillCritBulf()
        {
            if (level < 1)
                level = 1;
            return critBuf + (level - 1) * lvUpCritBuf;
        }
    }
}
