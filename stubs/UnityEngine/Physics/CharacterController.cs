// Stand-in for Unity's UnityEngine.CharacterController: an upright capsule that Move displaces without
// pushing anything, standing on the first solid surface under it (where there is none, it falls) and
// sliding along the solids higher than its step; it counts as a moving body for trigger messages.
namespace UnityEngine {
    public class CharacterController : Collider {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float skinWidth = 0.08f;
        [System.NonSerialized] Vector3 lastVelocity;
        [System.NonSerialized] bool grounded;

        public CollisionFlags Move(Vector3 motion) {
            float bottom = HalfSegment + WorldRadius;
            RaycastHit hit;
            grounded = false;
            if (motion.y <= 0f && Physics.Raycast(WorldCenter, Vector3.down, out hit, bottom + skinWidth + 0.01f - motion.y, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore)) {
                grounded = true;
                motion.y = Mathf.Min(0f, Mathf.Max(motion.y, bottom - hit.distance));
            }
            transform.position += motion;
            StayOutOfSolids(motion);
            float dt = Time.deltaTime;
            lastVelocity = dt > 0f ? motion / dt : Vector3.zero;
            return grounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        /// Unity's default stepOffset.
        const float StepOffset = 0.3f;

        /// Pushes the controller back out of the solid colliders it moved into, along the ground, so it
        /// slides along them; those lower than its step height above its feet are stepped onto, other
        /// character controllers do not block it, and the layer collision matrix is kept.
        void StayOutOfSolids(Vector3 motion) {
            float r = WorldRadius;
            var solids = new System.Collections.Generic.List<Collider>();
            foreach (Collider c in Physics.LiveColliders()) {
                if (c.isTrigger || c is CharacterController || Physics.IgnoresLayers(gameObject.layer, c.gameObject.layer)) continue;
                if ((c.WorldCenter - WorldCenter).magnitude < c.BoundingRadius + BoundingRadius + motion.magnitude) solids.Add(c);
            }
            for (int pass = 0; pass < 3 && solids.Count > 0; pass++) {
                bool moved = false;
                float feet = WorldCenter.y - HalfSegment - r, head = WorldCenter.y + HalfSegment + r;
                foreach (Collider c in solids) {
                    Vector3 p = WorldCenter;
                    p.y = Mathf.Clamp(c.WorldCenter.y, feet + StepOffset + 0.01f, head - 0.01f);
                    Vector3 q = c.ClosestPointTo(p);
                    if (q.y <= feet + StepOffset || q.y >= head) continue;
                    Vector3 away = p - q;
                    away.y = 0f;
                    float gap = away.magnitude;
                    if (gap >= r) continue;
                    // Inside the shape: back out the way it came.
                    Vector3 push = gap > 1e-5f ? away / gap * (r - gap) : new Vector3(-motion.x, 0f, -motion.z);
                    transform.position += push;
                    moved = true;
                }
                if (!moved) break;
            }
        }

        internal override Vector3 WorldCenter {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z)); }
        }

        internal float HalfSegment {
            get { return Mathf.Max(0f, height * Mathf.Abs(transform.lossyScale.y) * 0.5f - WorldRadius); }
        }

        internal override float BoundingRadius {
            get { return HalfSegment + WorldRadius; }
        }

        Vector3 SegmentPoint(float t) {
            Vector3 up = transform.up * HalfSegment;
            return WorldCenter - up + up * (2f * t);
        }

        float ClosestT(Vector3 point) {
            Vector3 a = SegmentPoint(0f), b = SegmentPoint(1f), ab = b - a;
            float len = ab.sqrMagnitude;
            return len < 1e-8f ? 0f : Mathf.Clamp01(Vector3.Dot(point - a, ab) / len);
        }

        internal override Vector3 ClosestPointTo(Vector3 point) {
            Vector3 s = SegmentPoint(ClosestT(point));
            Vector3 d = point - s;
            float r = WorldRadius;
            return d.sqrMagnitude <= r * r ? point : s + d.normalized * r;
        }

        /// The segment point nearest the other shape, found by a ternary search (distance to a
        /// convex shape is convex along the segment).
        internal bool OverlapsShape(Collider other) {
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++) {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (Gap(other, SegmentPoint(m1)) <= Gap(other, SegmentPoint(m2))) hi = m2; else lo = m1;
            }
            return Gap(other, SegmentPoint((lo + hi) * 0.5f)) <= WorldRadius;
        }

        static float Gap(Collider other, Vector3 p) {
            if (other is CharacterController cc) {
                Vector3 s = cc.SegmentPoint(cc.ClosestT(p));
                return Mathf.Max(0f, (p - s).magnitude - cc.WorldRadius);
            }
            return (other.ClosestPointTo(p) - p).magnitude;
        }

        internal override float RayEnter(Ray ray, out Vector3 normal) {
            normal = Vector3.zero;
            float r = WorldRadius;
            Vector3 a = SegmentPoint(0f), b = SegmentPoint(1f);
            if ((ClosestPointTo(ray.origin) - ray.origin).sqrMagnitude < 1e-10f) return -1f;
            // March along the ray to the first point within the radius of the segment.
            float best = -1f;
            float step = Mathf.Max(0.01f, r * 0.1f);
            float reach = (ray.origin - WorldCenter).magnitude + BoundingRadius;
            for (float t = 0f; t <= reach; t += step) {
                Vector3 p = ray.GetPoint(t);
                Vector3 s = SegmentPoint(ClosestT(p));
                if ((p - s).sqrMagnitude <= r * r) {
                    float lo = Mathf.Max(0f, t - step), hi = t;
                    for (int i = 0; i < 20; i++) {
                        float mid = (lo + hi) * 0.5f;
                        Vector3 q = ray.GetPoint(mid);
                        if ((q - SegmentPoint(ClosestT(q))).sqrMagnitude <= r * r) hi = mid; else lo = mid;
                    }
                    best = hi;
                    Vector3 hit = ray.GetPoint(best);
                    normal = (hit - SegmentPoint(ClosestT(hit))).normalized;
                    break;
                }
            }
            return best;
        }
    }
}
