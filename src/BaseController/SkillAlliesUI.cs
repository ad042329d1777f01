using solrezo.Character;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// The skill of an ally in its detail panel: icon, name, level and description of its first
    /// skill; hidden when the ally has none.
    /// </summary>
    public class SkillAlliesUI : MonoBehaviour
    {
        [SerializeField] private Image imgSkill;
        [SerializeField] private Text lblName;
        [SerializeField] private Text lblLevel;
        [SerializeField] private Text lblDes;

        public void SetSkillDetail(CharacterModel hero)
        {
            bool hasSkill = hero.skillList != null && hero.skillList.Count > 0;
            gameObject.SetActive(hasSkill);
            if (!hasSkill)
            {
                return;
            }
            SkillModel skill = hero.skillList[0];
            imgSkill.sprite = MPHelper.LoadSkillImage(skill.spritePath);
            lblName.text = skill.name;
            lblLevel.text = "Lv " + skill.level;
            lblDes.text = skill.description;
        }
    }
}
