/*
 * Base class for scene controllers, with empty virtual Start and Update that subclasses may
 * override, plus helpers that call the MainController singleton for scene changes and the money
 * popup.
 */
using UnityEngine;

namespace solrezo.BaseController
{
    public class BaseGameController : MonoBehaviour
    {
        public virtual void Start()
        {
        }

        // Update is called once per frame
        public virtual void Update()
        {
        }

        public void GotoScene(string sceneName){
            // Scene changes first undo any slowdown or pause, so a scale below 1, such as 0 while
            // paused, becomes 1 and the next scene does not start frozen.
            if(Time.timeScale < 1){
                Time.timeScale = 1;
            }
            MainController.GetInstance().goToScecen(sceneName);
        }

        public void ShowPopupMoney()
        {
            MainController.GetInstance().ShowPopupMoney();
        }
    }
}
