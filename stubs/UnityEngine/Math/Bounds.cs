// Stand-in for Unity's UnityEngine.Bounds: axis-aligned bounding box (center, extents) with containment and ray tests.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds : IEquatable<Bounds>, IFormattable
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size) {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size {
            get { return m_Extents * 2.0f; }
            set { m_Extents = value * 0.5f; }
        }

        public Vector3 extents {
            get { return m_Extents; }
            set { m_Extents = value; }
        }

        public Vector3 min {
            get { return center - extents; }
            set { SetMinMax(value, max); }
        }

        public Vector3 max {
            get { return center + extents; }
            set { SetMinMax(min, value); }
        }

        public void SetMinMax(Vector3 min, Vector3 max) {
            extents = (max - min) * 0.5f;
            center = min + extents;
        }

        public void Encapsulate(Vector3 point) {
            SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        }

        public void Encapsulate(Bounds bounds) {
            Encapsulate(bounds.center - bounds.extents);
            Encapsulate(bounds.center + bounds.extents);
        }

        // Grows the size (not the extents) by amount along each axis.
        public void Expand(float amount) {
            amount *= 0.5f;
            extents += new Vector3(amount, amount, amount);
        }

        public void Expand(Vector3 amount) {
            extents += amount * 0.5f;
        }

        // Touching boxes count as intersecting.
        public bool Intersects(Bounds bounds) {
            Vector3 aMin = min, aMax = max, bMin = bounds.min, bMax = bounds.max;
            return aMin.x <= bMax.x && aMax.x >= bMin.x &&
                   aMin.y <= bMax.y && aMax.y >= bMin.y &&
                   aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        // Points on the surface count as inside.
        public bool Contains(Vector3 point) {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x &&
                   point.y >= lo.y && point.y <= hi.y &&
                   point.z >= lo.z && point.z <= hi.z;
        }

        // Squared distance from the point to the box; 0 inside.
        public float SqrDistance(Vector3 point) {
            Vector3 closest = ClosestPoint(point);
            return (closest - point).sqrMagnitude;
        }

        // The point itself when inside, otherwise the nearest point on the surface.
        public Vector3 ClosestPoint(Vector3 point) {
            Vector3 lo = min, hi = max;
            return new Vector3(
                Mathf.Clamp(point.x, lo.x, hi.x),
                Mathf.Clamp(point.y, lo.y, hi.y),
                Mathf.Clamp(point.z, lo.z, hi.z));
        }

        public bool IntersectRay(Ray ray) {
            float distance;
            return IntersectRay(ray, out distance);
        }

        // Slab test. distance is where the ray enters the box; it is negative when the origin is inside.
        public bool IntersectRay(Ray ray, out float distance) {
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            double tNear = double.NegativeInfinity;
            double tFar = double.PositiveInfinity;
            for (int i = 0; i < 3; i++) {
                double oi = o[i], di = d[i], loi = lo[i], hii = hi[i];
                if (Math.Abs(di) < 1e-12) {
                    if (oi < loi || oi > hii) {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                double t1 = (loi - oi) / di;
                double t2 = (hii - oi) / di;
                if (t1 > t2) {
                    double tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > tNear) tNear = t1;
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar) {
                    distance = 0f;
                    return false;
                }
            }
            if (tFar < 0) {
                distance = 0f;
                return false;
            }
            distance = double.IsNegativeInfinity(tNear) ? 0f : (float)tNear;
            return true;
        }

        public static bool operator ==(Bounds lhs, Bounds rhs) {
            return lhs.center == rhs.center && lhs.extents == rhs.extents;
        }

        public static bool operator !=(Bounds lhs, Bounds rhs) { return !(lhs == rhs); }

        public override bool Equals(object other) {
            return other is Bounds b && Equals(b);
        }

        public bool Equals(Bounds other) {
            return center.Equals(other.center) && extents.Equals(other.extents);
        }

        public override int GetHashCode() {
            return center.GetHashCode() ^ (extents.GetHashCode() << 2);
        }

        public override string ToString() { return ToString(null, null); }
        public string ToString(string format) { return ToString(format, null); }

        public string ToString(string format, IFormatProvider formatProvider) {
            if (string.IsNullOrEmpty(format)) format = "F1";
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return string.Format("Center: {0}, Extents: {1}",
                m_Center.ToString(format, formatProvider), m_Extents.ToString(format, formatProvider));
        }
    }
}
