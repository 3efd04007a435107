// Stand-in for the Unity engine's Physics queries: Raycast tests the ray against the enabled colliders of
// the active objects (their shapes in world space) and reports the nearest hit. Nothing is simulated.
namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (var go in EngineHost.AllGameObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<Collider>())
                {
                    float d;
                    Vector3 n;
                    if (!c.enabled || !c.Intersect(ray, maxDistance, out d, out n)) continue;
                    if (found && d >= hitInfo.distance) continue;
                    found = true;
                    hitInfo = new RaycastHit(c, ray.GetPoint(d), n, d);
                }
            }
            return found;
        }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Collider collider { get; }

        public Vector3 point { get; }

        public Vector3 normal { get; }

        public float distance { get; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        // Only a mesh collider reports the triangle it hit; no other shape has one.
        public int triangleIndex { get { return -1; } }
    }
}
