using System.Collections;
using solrezo.Character;
using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.DK.UI.BuffDebuff
{
    /// <summary>
    /// Row of buff icons in the battle HUD: each buff skill adds its icon, which stays for the
    /// skill's duration.
    /// </summary>
    public class BuffDebuffUIController : MonoBehaviour
    {
        [SerializeField] private Image _buffIconTemplate;

        public void AddBuff(SkillModel skill)
        {
            var icon = Instantiate(_buffIconTemplate.gameObject, transform);
            icon.name = "Buff_" + skill.skillID;
            if (!string.IsNullOrEmpty(skill.spritePath))
            {
                icon.GetComponent<Image>().sprite = MPHelper.LoadSkillImage(skill.spritePath);
            }
            icon.SetActive(true);
            StartCoroutine(RemoveBuff(icon, skill.GetSkillDuration()));
        }

        IEnumerator RemoveBuff(GameObject icon, float duration)
        {
            yield return new WaitForSeconds(duration);
            Destroy(icon);
        }
    }
}
