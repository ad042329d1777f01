// Stand-in for Unity's UnityEngine.Collider2D (engine not rebuilt): a 2D shape for trigger overlaps.
namespace UnityEngine
{
    /// <summary>Base of 2D colliders; EngineLoop tests overlaps each fixed step.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The offset is scaled by the lossy scale but never rotated, unlike Unity, where a
                // collider's offset is in local space and turns with the transform.
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        internal abstract Vector2 HalfSize { get; }

        internal abstract float Radius { get; }

        internal bool Overlaps(Collider2D o)
        {
            Vector2 d = o.Center - Center;
            if (Radius > 0f && o.Radius > 0f)
            {
                float r = Radius + o.Radius;
                return d.sqrMagnitude <= r * r;
            }
            if (Radius > 0f || o.Radius > 0f)
            {
                Collider2D box = Radius > 0f ? o : this;
                Collider2D circle = Radius > 0f ? this : o;
                return circle.OverlapsCircleWithBox(box);
            }
            return Mathf.Abs(d.x) <= HalfSize.x + o.HalfSize.x && Mathf.Abs(d.y) <= HalfSize.y + o.HalfSize.y;
        }

        internal bool OverlapsCircle(Vector2 point, float radius)
        {
            if (Radius > 0f)
            {
                float r = Radius + radius;
                return (point - Center).sqrMagnitude <= r * r;
            }
            Vector2 c = Center, h = HalfSize;
            Vector2 closest = new Vector2(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y));
            return (point - closest).sqrMagnitude <= radius * radius;
        }

        private bool OverlapsCircleWithBox(Collider2D box) => box.OverlapsCircle(Center, Radius);
    }
}
