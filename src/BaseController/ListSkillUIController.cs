using solrezo.Character;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// The skills of a hero page: child SkillUIController cells in order, one per skill; cells
    /// beyond the hero's skills are hidden.
    /// </summary>
    public class ListSkillUIController : MonoBehaviour
    {
        public void SetListSkillData(CharacterModel hero)
        {
            SkillUIController[] cells = GetComponentsInChildren<SkillUIController>(true);
            for (int i = 0; i < cells.Length; i++)
            {
                bool hasSkill = hero.skillList != null && i < hero.skillList.Count;
                cells[i].gameObject.SetActive(hasSkill);
                if (hasSkill)
                {
                    cells[i].SetSkillData(hero.skillList[i], hero);
                }
            }
        }
    }
}
