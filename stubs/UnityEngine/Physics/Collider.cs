// Stand-in for the Unity engine's 3D colliders (Collider, BoxCollider, SphereCollider): shapes in their
// object's space that Physics.Raycast tests rays against. No physics is simulated and no trigger fires.
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public bool isTrigger { get; set; }

        // The distance along the ray to the shape, if the ray meets it within maxDistance.
        internal virtual bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        // The ray is taken into the box's space, where the slab test is plain; the ray parameter is the same
        // in both spaces because the map is affine.
        internal override bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            var t = transform;
            var o = t.InverseTransformPoint(ray.origin);
            var d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            var min = center - size * 0.5f;
            var max = center + size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i];
                float t2 = (max[i] - o[i]) / d[i];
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
            if (distance > maxDistance) return false;
            var n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            normal = t.TransformDirection(n).normalized;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        private float WorldRadius()
        {
            var s = transform.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal override bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            var c = transform.TransformPoint(center);
            float r = WorldRadius();
            var oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - (oc.sqrMagnitude - r * r);
            if (disc < 0f) return false;
            float sq = Mathf.Sqrt(disc);
            float t = -b - sq;
            if (t < 0f) t = -b + sq;
            if (t < 0f || t > maxDistance) return false;
            distance = oc.sqrMagnitude <= r * r ? 0f : t;
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }
}
