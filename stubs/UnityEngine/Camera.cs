// Stand-in for Unity's UnityEngine.Camera (engine not rebuilt): screen = world scaled by a fixed factor.
namespace UnityEngine
{
    /// <summary>Camera placeholder: one screen pixel is 1/PixelsPerUnit world units, origins shared.</summary>
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 100f;

        /// <summary>The first active and enabled Camera in the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (cam.isActiveAndEnabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x / PixelsPerUnit, position.y / PixelsPerUnit, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(position.x * PixelsPerUnit, position.y * PixelsPerUnit, position.z);
    }
}
