// Stand-in for the Unity engine's Physics2D queries against the enabled 2D colliders of the active
// objects. A point (a ray of zero direction, or OverlapPoint) is tested against each exact shape; a
// ray of some direction is tested against the shapes' world bounds. Of several hits the nearest one
// counts; at a point, the collider nearest the camera (lowest z). Nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            foreach (var go in EngineHost.AllGameObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<Collider2D>())
                    if (c.enabled) yield return c;
            }
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            Collider2D best = null;
            foreach (var c in Colliders(layerMask))
            {
                if (!c.OverlapPoint(point)) continue;
                if (best == null || c.transform.position.z < best.transform.position.z) best = c;
            }
            return best;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            if (direction.sqrMagnitude < 1e-12f)
            {
                var c = OverlapPoint(origin, layerMask);
                return c != null ? new RaycastHit2D(c, origin, Vector2.zero, 0f) : default(RaycastHit2D);
            }
            var dir = direction.normalized;
            var hit = default(RaycastHit2D);
            foreach (var c in Colliders(layerMask))
            {
                float t;
                Vector2 normal;
                // A box test lets a ray hit a circle or polygon anywhere inside its bounds, such
                // as through the empty corner beside a round shape; Unity tests the exact shape.
                if (!SlabTest(c.bounds, origin, dir, out t, out normal) || t > distance) continue;
                if (hit.collider != null && t >= hit.distance) continue;
                hit = new RaycastHit2D(c, origin + dir * t, normal, t);
            }
            return hit;
        }

        private static bool SlabTest(Bounds b, Vector2 o, Vector2 d, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = Vector2.zero;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 2; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < b.min[i] || o[i] > b.max[i]) return false;
                    continue;
                }
                float t1 = (b.min[i] - o[i]) / d[i];
                float t2 = (b.max[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float s = t1;
                    t1 = t2;
                    t2 = s;
                }
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                }
                far = Mathf.Min(far, t2);
                if (near > far) return false;
            }
            if (far < 0f) return false;
            distance = Mathf.Max(near, 0f);
            // The normal is that of the box face the ray enters, such as (-1, 0) for a ray moving
            // along +x. Unity gives the normal of the shape's own surface.
            if (near > 0f && axis >= 0) normal[axis] = d[axis] > 0f ? -1f : 1f;
            return true;
        }
    }

    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Collider2D collider { get; }

        public Vector2 point { get; }

        public Vector2 normal { get; }

        public float distance { get; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }
}
