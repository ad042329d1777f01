// Stand-in for Unity UI Extensions' UnityEngine.UI.Extensions.HorizontalScrollSnap (not rebuilt): page state only; pages are the children of the ScrollRect's content.
namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Paged horizontal scroll; keeps the current page within the pages present.
    /// </summary>
    public class HorizontalScrollSnap : MonoBehaviour
    {
        private int currentPage;

        public int GetCurrentPage()
        {
            return currentPage;
        }

        public void GoToScreen(int screenIndex)
        {
            if (screenIndex >= 0 && screenIndex < PageCount())
            {
                currentPage = screenIndex;
            }
        }

        public void ReloadScroll()
        {
            currentPage = Mathf.Clamp(currentPage, 0, Mathf.Max(PageCount() - 1, 0));
        }

        private int PageCount()
        {
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            return scrollRect != null && scrollRect.content != null ? scrollRect.content.childCount : 0;
        }
    }
}
