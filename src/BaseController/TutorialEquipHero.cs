using System.Collections;
using solrezo.DataManager;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// Tutorial popup that asks the player to put a main hero in the castle. It closes once a
    /// slot gets a hero while it is open and a main hero is chosen; the pending tutorial step is
    /// then done, so ReadyTutorial goes back to 0.
    /// </summary>
    public class TutorialEquipHero : MonoBehaviour
    {
        /// <summary>
        /// The slot calls this before it saves the new main hero, so the check waits a frame.
        /// </summary>
        public void EquipHero()
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(CloseWhenMainHeroSet());
            }
        }

        private IEnumerator CloseWhenMainHeroSet()
        {
            yield return null;
            if (GameDataManager.GetInstance().playerData._playerdata.mainHero == 0)
            {
                yield break;
            }
            if (GamePopupController.GetInstance() != null)
            {
                GamePopupController.GetInstance().ClosePopup();
            }
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("ReadyTutorial", 0);
            PlayerPrefs.Save();
        }
    }
}
