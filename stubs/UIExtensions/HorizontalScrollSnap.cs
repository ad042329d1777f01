// Stand-in for Unity UI Extensions' UnityEngine.UI.Extensions.HorizontalScrollSnap (not rebuilt): page state only; pages are the active children of the ScrollRect's content.
namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Paged horizontal scroll; keeps the current page within the pages present. A horizontal
    /// drag that starts over the scroll moves one page: leftwards to the next, rightwards back.
    /// </summary>
    public class HorizontalScrollSnap : MonoBehaviour
    {
        private int currentPage;
        private bool pointerHeld;
        private bool dragging;
        private Vector3 dragStart;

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

        private void Update()
        {
            if (Input.GetMouseButton(0) && !pointerHeld)
            {
                dragStart = Input.mousePosition;
                dragging = RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), dragStart, Camera.main);
            }
            if (Input.GetMouseButtonUp(0) && dragging)
            {
                Vector3 move = Input.mousePosition - dragStart;
                if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
                {
                    GoToScreen(currentPage + (move.x < 0 ? 1 : -1));
                }
                dragging = false;
            }
            pointerHeld = Input.GetMouseButton(0);
        }

        private int PageCount()
        {
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            if (scrollRect == null || scrollRect.content == null)
            {
                return 0;
            }
            int count = 0;
            for (int i = 0; i < scrollRect.content.childCount; i++)
            {
                if (scrollRect.content.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
