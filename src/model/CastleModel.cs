/*
 * Plain data for castles. CastleModel carries a castle's base health, armor, regeneration and slot
 * count, plus its per-level upgrade rows in listLevelUp and its skills. CastleLevelupModel is one
 * such row, with its gem and coin upgrade costs.
 */
using System.Collections.Generic;
using solrezo.Character;
using UnityEngine;

namespace solrezo.model
{
    [SelectionBaseAttribute]
    public class CastleLevelupModel
    {
        public string name;
        public string description;
        public float blood;
        public int level;
        public float armor;
        public float regain;
        public int slot;

        private Texture2D sprite;

        public string spritePath;
        public int gemUpgrade;
        public int coinUpgrade;
    }

    [SelectionBaseAttribute]
    public class CastleModel
    {
        public string name;
        public string description;
        public int castleId;
        public float blood;
        public int level;
        public float armor;
        public float regain;
        public int slot;

        private Texture2D sprite;

        public string spritePath;
        public string slotCastle;
        public GameItemsType gameItemType;
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them directly.
        /// </summary>
        public List<CastleLevelupModel> listLevelUp = new List<CastleLevelupModel>();
        public List<SkillModel> skillList = new List<SkillModel>();
    }
}
