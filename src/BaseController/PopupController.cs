using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// Root of a popup: ShowPopup opens it and ClosePopup hides it again.
    /// </summary>
    public class PopupController : MonoBehaviour
    {
        public void ShowPopup()
        {
            gameObject.SetActive(true);
        }

        public void ClosePopup()
        {
            gameObject.SetActive(false);
        }
    }
}
