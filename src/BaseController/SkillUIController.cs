using solrezo.Character;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// One skill of a hero page: icon, name, level and description, locked until the hero
    /// reaches the skill's level and evolution.
    /// </summary>
    public class SkillUIController : MonoBehaviour
    {
        [SerializeField] private Image imgSkill;
        [SerializeField] private Text lblName;
        [SerializeField] private Text lblLevel;
        [SerializeField] private Text lblDes;
        [SerializeField] private GameObject lockObj;

        public void SetSkillData(SkillModel skill, CharacterModel hero)
        {
            imgSkill.sprite = MPHelper.LoadSkillImage(skill.spritePath);
            lblName.text = skill.name;
            lblLevel.text = "Lv " + skill.level;
            lblDes.text = skill.description;
            lockObj.SetActive(hero.level < skill.characterLevel || hero.evolutionLevel < skill.characterEvolution);
        }
    }
}
