// Stand-in for Unity's UnityEngine.CircleCollider2D (engine not rebuilt): a circle.
using System;

namespace UnityEngine
{
    /// <summary>Circle trigger shape; radius is scaled by the larger of the transform's x/y scale.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 HalfSize => new Vector2(Radius, Radius);

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Math.Max(Math.Abs(radius), 1e-4f) * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }
}
