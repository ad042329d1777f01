using solrezo.DataManager;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// Tutorial popup that asks the player to put a main hero in the castle. It closes once a
    /// slot gets a hero while it is open and a main hero is chosen.
    /// </summary>
    public class TutorialEquipHero : MonoBehaviour
    {
        public void EquipHero()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (GameDataManager.GetInstance().playerData._playerdata.mainHero == 0)
            {
                return;
            }
            if (GamePopupController.GetInstance() != null)
            {
                GamePopupController.GetInstance().ClosePopup();
            }
            gameObject.SetActive(false);
        }
    }
}
