/*
 * Fills an alert's title and content labels, skipping any label left unassigned in the Inspector,
 * and offers a button action that quits the application.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class AlertController : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI lblTitle, lblContent;

        public void ShowAlert(string title, string content)
        {
            if (lblTitle != null)
            {
                lblTitle.text = title;
            }
            if (lblContent != null)
            {
                lblContent.text = content;
            }
        }
        public void QuitGameAction()
        {
            Application.Quit();
        }

    }
}
