// Stand-in for Unity's colliders: Collider, SphereCollider, BoxCollider and CharacterController are
// shapes in world space that Physics tests rays and trigger overlaps against.
using System;

namespace UnityEngine {
    /// <summary>
    /// Only None and Below are defined here, whereas Unity's CollisionFlags also has Sides (1) and
    /// Above (2), so a move that touches only sides or ceilings has no flag to report.
    /// </summary>
    [Flags]
    public enum CollisionFlags { None = 0, Below = 4 }

    public class Collider : Component {
        [SerializeField] bool enabledValue = true;
        public bool isTrigger;

        public bool enabled {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        public Rigidbody attachedRigidbody {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// World-space axis-aligned bounds of the shape.
        public Bounds bounds {
            // For a BoxCollider this gives a cube whose side is twice the length of HalfExtents,
            // which is larger than the tight box Unity returns. Unlike Unity, which returns empty
            // bounds for a disabled collider or an inactive object, these bounds are never
            // emptied.
            get {
                float r = BoundingRadius;
                return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f);
            }
        }

        internal bool IsLive {
            get { return enabledValue && !isDestroyed && gameObject.activeInHierarchy; }
        }

        internal virtual Vector3 WorldCenter {
            get { return transform.position; }
        }

        internal virtual float BoundingRadius {
            get { return 0f; }
        }

        internal static float MaxAbs(Vector3 v) {
            return Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z)));
        }

        /// Closest point of the shape to a world point (the point itself when inside).
        internal virtual Vector3 ClosestPointTo(Vector3 point) {
            return WorldCenter;
        }

        public Vector3 ClosestPoint(Vector3 position) {
            return ClosestPointTo(position);
        }

        /// Distance along the ray to where it enters the shape, or -1 when it misses or starts inside.
        internal virtual float RayEnter(Ray ray, out Vector3 normal) {
            normal = Vector3.zero;
            return -1f;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = default(RaycastHit);
            Vector3 normal = Vector3.zero;
            float d = IsLive ? RayEnter(ray, out normal) : -1f;
            if (d < 0f || d > maxDistance) return false;
            hitInfo = new RaycastHit(this, ray.GetPoint(d), normal, d);
            return true;
        }

        /// Whether the shape overlaps another: exact for spheres and boxes, and for the
        /// character's capsule by searching its segment for the closest point.
        internal bool Overlaps(Collider other) {
            Vector3 a = WorldCenter, b = other.WorldCenter;
            float reach = BoundingRadius + other.BoundingRadius;
            if ((a - b).sqrMagnitude > reach * reach) return false;
            if (this is BoxCollider boxA && other is BoxCollider boxB) return boxA.OverlapsBox(boxB);
            if (this is CharacterController cc) return cc.OverlapsShape(other);
            if (other is CharacterController occ) return occ.OverlapsShape(this);
            if (this is SphereCollider s) return (other.ClosestPointTo(s.WorldCenter) - s.WorldCenter).sqrMagnitude <= s.WorldRadius * s.WorldRadius;
            if (other is SphereCollider os) return (ClosestPointTo(os.WorldCenter) - os.WorldCenter).sqrMagnitude <= os.WorldRadius * os.WorldRadius;
            return false;
        }
    }

    public class SphereCollider : Collider {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 WorldCenter {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius {
            get { return radius * MaxAbs(transform.lossyScale); }
        }

        internal override float BoundingRadius {
            get { return WorldRadius; }
        }

        internal override Vector3 ClosestPointTo(Vector3 point) {
            Vector3 c = WorldCenter;
            Vector3 d = point - c;
            float r = WorldRadius;
            return d.sqrMagnitude <= r * r ? point : c + d.normalized * r;
        }

        internal override float RayEnter(Ray ray, out Vector3 normal) {
            normal = Vector3.zero;
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 m = ray.origin - c;
            float cq = Vector3.Dot(m, m) - r * r;
            if (cq <= 0f) return -1f;
            float b = Vector3.Dot(m, ray.direction);
            float disc = b * b - cq;
            if (b > 0f || disc < 0f) return -1f;
            float t = -b - Mathf.Sqrt(disc);
            normal = (ray.GetPoint(t) - c).normalized;
            return t;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 WorldCenter {
            get { return transform.TransformPoint(center); }
        }

        internal Vector3 HalfExtents {
            get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f; }
        }

        internal override float BoundingRadius {
            get { return HalfExtents.magnitude; }
        }

        Vector3 Axis(int i) {
            Quaternion r = transform.rotation;
            return i == 0 ? r * Vector3.right : i == 1 ? r * Vector3.up : r * Vector3.forward;
        }

        internal override Vector3 ClosestPointTo(Vector3 point) {
            Vector3 c = WorldCenter, h = HalfExtents, d = point - c, result = c;
            for (int i = 0; i < 3; i++) {
                Vector3 axis = Axis(i);
                result += axis * Mathf.Clamp(Vector3.Dot(d, axis), -h[i], h[i]);
            }
            return result;
        }

        internal override float RayEnter(Ray ray, out Vector3 normal) {
            normal = Vector3.zero;
            Vector3 c = WorldCenter, h = HalfExtents, o = ray.origin - c;
            float tMin = 0f, tMax = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++) {
                Vector3 axis = Axis(i);
                float e = Vector3.Dot(o, axis), f = Vector3.Dot(ray.direction, axis);
                if (Mathf.Abs(e) > h[i]) inside = false;
                if (Mathf.Abs(f) < 1e-8f) {
                    if (Mathf.Abs(e) > h[i]) return -1f;
                    continue;
                }
                float t1 = (-h[i] - e) / f, t2 = (h[i] - e) / f;
                Vector3 n = -axis * Mathf.Sign(f);
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tMin) { tMin = t1; normal = n; }
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return -1f;
            }
            return inside ? -1f : tMin;
        }

        internal bool OverlapsBox(BoxCollider other) {
            Vector3 ha = HalfExtents, hb = other.HalfExtents, d = other.WorldCenter - WorldCenter;
            var axes = new Vector3[15];
            for (int i = 0; i < 3; i++) { axes[i] = Axis(i); axes[3 + i] = other.Axis(i); }
            int n = 6;
            for (int i = 0; i < 3; i++) {
                for (int j = 0; j < 3; j++) {
                    Vector3 cross = Vector3.Cross(axes[i], axes[3 + j]);
                    if (cross.sqrMagnitude > 1e-8f) axes[n++] = cross.normalized;
                }
            }
            for (int k = 0; k < n; k++) {
                Vector3 axis = axes[k];
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++) {
                    ra += ha[i] * Mathf.Abs(Vector3.Dot(Axis(i), axis));
                    rb += hb[i] * Mathf.Abs(Vector3.Dot(other.Axis(i), axis));
                }
                if (Mathf.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
            }
            return true;
        }
    }
}
