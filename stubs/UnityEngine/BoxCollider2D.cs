// Stand-in for Unity's UnityEngine.BoxCollider2D (engine not rebuilt): an axis-aligned box.
using System;

namespace UnityEngine
{
    /// <summary>Box trigger shape; size is scaled by the transform's lossy scale.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f;
            }
        }

        internal override float Radius => 0f;
    }
}
