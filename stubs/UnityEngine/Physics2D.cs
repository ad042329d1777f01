// Stand-in for Unity's UnityEngine.Physics2D (engine not rebuilt): circle overlap query only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>2D queries over the live colliders.</summary>
    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in EngineLoop.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapsCircle(point, radius))
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }
    }
}
