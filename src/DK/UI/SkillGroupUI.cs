using UnityEngine;

namespace Solrezo.DK.UI
{
    /// <summary>
    /// Side area of the skill buttons: its "auto" mark follows the saved AutoSkill setting.
    /// </summary>
    public class SkillGroupUI : MonoBehaviour
    {
        [SerializeField] private GameObject _autoMark;

        public void UpdateSideArea()
        {
            _autoMark.SetActive(PlayerPrefs.GetInt("AutoSkill", 1) == 1);
        }
    }
}
