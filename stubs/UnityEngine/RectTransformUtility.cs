// Stand-in for Unity's UnityEngine.RectTransformUtility (engine not rebuilt): rectangle hit test on screen.
namespace UnityEngine
{
    /// <summary>Screen-space helpers for RectTransforms.</summary>
    public static class RectTransformUtility
    {
        /// <summary>True when the point falls inside the rect's world box seen through the camera.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            Vector3 center = rect.position;
            Vector2 size = rect.sizeDelta;
            Vector3 scale = rect.lossyScale;
            float left = center.x - size.x * scale.x * 0.5f;
            float bottom = center.y - size.y * scale.y * 0.5f;
            return world.x >= left && world.x <= left + size.x * scale.x && world.y >= bottom && world.y <= bottom + size.y * scale.y;
        }
    }
}
