using System.Collections.Generic;
using System.Reflection;

namespace solrezo.Character
{
    /// <summary>
    /// A main hero or ally from the hero catalogue, or the player's copy of one with its own level,
    /// evolution stage and skill levels.
    /// </summary>
    public class CharacterModel
    {
        public int charID;
        public string name;
        public string description;
        public CharacterType characterTypes;
        public GameItemsType gameItemType;
        public int level = 1;
        public int evolutionLevel = 1;
        public bool isSupport;
        public bool equip;
        public float damage;
        public float atkRate;
        public float crit;
        public float critRate;
        public float blood;
        public float armor;
        public float atkRange;
        public string spritePath;
        public List<EvolutionLevel> evolutionList = new List<EvolutionLevel>();
        public List<SkillModel> skillList = new List<SkillModel>();

        /// <summary>
        /// Makes this a deep copy of the other hero, so changing the copy's level, skills or
        /// evolution stages leaves the other untouched.
        /// </summary>
        public void CopyDataFromOtherChar(CharacterModel _other)
        {
            CharacterModel copy = ObjectCopier.Clone(_other);
            foreach (FieldInfo field in typeof(CharacterModel).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                field.SetValue(this, field.GetValue(copy));
            }
        }
    }
}
