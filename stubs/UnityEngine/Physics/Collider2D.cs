// Stand-in for the Unity engine's 2D colliders (Collider2D, BoxCollider2D, CircleCollider2D,
// PolygonCollider2D): shapes in the x-y plane of their object's space that Physics2D tests points and
// rays against. No physics is simulated and no trigger fires.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        public Bounds bounds
        {
            get
            {
                var local = LocalBounds();
                var t = transform;
                var b = new Bounds(t.TransformPoint(local.min), Vector3.zero);
                b.Encapsulate(t.TransformPoint(new Vector3(local.max.x, local.min.y)));
                b.Encapsulate(t.TransformPoint(new Vector3(local.min.x, local.max.y)));
                b.Encapsulate(t.TransformPoint(local.max));
                return b;
            }
        }

        internal virtual Bounds LocalBounds() { return new Bounds(offset, Vector3.zero); }

        // The point in the collider's own space (its object's plane, z ignored).
        internal Vector2 ToLocal(Vector2 point)
        {
            return transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
        }

        internal virtual bool ContainsLocal(Vector2 p) { return false; }

        public bool OverlapPoint(Vector2 point) { return ContainsLocal(ToLocal(point)); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Bounds LocalBounds() { return new Bounds(offset, size); }

        internal override bool ContainsLocal(Vector2 p)
        {
            return Mathf.Abs(p.x - offset.x) <= size.x * 0.5f && Mathf.Abs(p.y - offset.y) <= size.y * 0.5f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Bounds LocalBounds() { return new Bounds(offset, new Vector3(radius * 2f, radius * 2f, 0f)); }

        internal override bool ContainsLocal(Vector2 p) { return (p - offset).sqrMagnitude <= radius * radius; }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        internal override Bounds LocalBounds()
        {
            if (points.Length == 0) return base.LocalBounds();
            var b = new Bounds(points[0] + offset, Vector3.zero);
            foreach (var p in points) b.Encapsulate(p + offset);
            return b;
        }

        // Even-odd rule: a point is inside when a ray from it crosses the outline an odd number of times.
        internal override bool ContainsLocal(Vector2 p)
        {
            bool inside = false;
            var pts = points;
            for (int i = 0, j = pts.Length - 1; i < pts.Length; j = i++)
            {
                var a = pts[i] + offset;
                var b = pts[j] + offset;
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }
}
