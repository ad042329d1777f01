/*
 * Drives the popups shown during gameplay: win, lose, pause and unlock-support. A single instance
 * is published through a static reference set in Start, and other classes reach it through
 * GetInstance. Each main Show method records the popup as curPopup, turns on the dark filter at
 * the end of the frame, activates the popup and calls its PopupController.ShowPopup. ClosePopup
 * works on that recorded popup and hides the filter. Pausing sets the gameplay time scale to 0 and
 * pauses sound, and ResetTimeScale sets the time scale back to 1.
 */
using Solrezo.DK.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class GamePopupInGameController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so GetInstance returns null before any instance has started, and the
        /// last instance to start replaces any earlier one.
        /// </summary>
        static GamePopupInGameController instance;

        [SerializeField]
        GameObject blackFilter;
        GameObject popupLootBoxInfo;
        [SerializeField]
        GameObject popupWin;
        [SerializeField]
        GameObject popupLose;
        [SerializeField]
        GameObject popupPause;
        [SerializeField]
        GameObject popupUnlockSupport;
        Material blurMaterial;
        /// <summary>
        /// Set only by the win, lose and pause methods; ClosePopup acts on whichever of these was
        /// shown last.
        /// </summary>
        GameObject curPopup;

        public static GamePopupInGameController GetInstance()
        {
            return instance;
        }

        private void Start()
        {
            instance = this;
            blurMaterial = blackFilter.GetComponent<Image>().material;
        }

        /// <summary>
        /// Waits for the end of the current frame before enabling the filter, so the filter turns
        /// on one frame step after the popup itself is activated.
        /// </summary>
        IEnumerator ShowBlurAnim()
        {
            yield return new WaitForEndOfFrame();
            blackFilter.SetActive(true);
        }

        IEnumerator HideBlurAnim()
        {
            yield return new WaitForEndOfFrame();
            blackFilter.SetActive(false);
        }

        /// <summary>
        /// The filter is hidden even when curPopup is null or has no PopupController, and curPopup
        /// is not cleared, so a second call closes the same popup again.
        /// </summary>
        public void ClosePopup()
        {
            if (curPopup != null && curPopup.GetComponent<PopupController>() != null)
            {
                curPopup.GetComponent<PopupController>().ClosePopup();
            }
            StartCoroutine(HideBlurAnim());
        }

        public void ShowPopupWin()
        {
            // The status is set to Win before the stats save and before the popup's own controller
            // runs.
            GamePlayController.GetInstance().gameStatus = GameStatus.Win;
            CastleIngameController.GetInstance().ResetWarningImage();
            // Tutorial runs skip saving stats on a win.
            if (!GamePlayController.GetInstance().isTutorial)
            {
                GameStats.Instance.SaveIngameStats();
            }
            curPopup = popupWin;
            StartCoroutine(ShowBlurAnim());
            popupWin.SetActive(true);
            popupWin.GetComponent<PopupController>().ShowPopup();
            popupWin.GetComponent<PopupWinController>().ShowPopupWin();
        }

        public void ShowPopupLose()
        {
            // Unlike the win path, stats are saved here even in a tutorial run.
            GameStats.Instance.SaveIngameStats();
            curPopup = popupLose;
            StartCoroutine(ShowBlurAnim());
            popupLose.SetActive(true);
            popupLose.GetComponent<PopupController>().ShowPopup();
            popupLose.GetComponent<PopupLoseController>().ShowPopupLose();
        }
        public void ShowPopupPause()
        {
            curPopup = popupPause;
            StartCoroutine(ShowBlurAnim());
            popupPause.SetActive(true);
            popupPause.GetComponent<PopupController>().ShowPopup();
            // Time stays frozen until ResetTimeScale or some other SetTimeScale call; closing the
            // popup alone does not restore it.
            GamePlayController.GetInstance().SetTimeScale(0);
            SoundManager.GetInstance().PauseSound();        
        }

        public void ResetTimeScale()
        {
            // Back to normal speed after the pause popup set it to 0.
            GamePlayController.GetInstance().SetTimeScale(1);
        }

        /// <summary>
        /// This popup sets no curPopup and starts no filter, so ClosePopup does not close it.
        /// </summary>
        public void ShowPopupUnlockHero()
        {
            popupUnlockSupport.SetActive(true);
            popupUnlockSupport.GetComponent<PopupController>().ShowPopup();
        }
    }
}
