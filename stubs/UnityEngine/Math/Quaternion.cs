// Stand-in for Unity's UnityEngine.Quaternion: rotations with Unity's conventions (Euler order Z, X, Y; left-handed).
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>, IFormattable
    {
        public const float kEpsilon = 0.000001f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs) {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        // Rotates the point by the rotation (assumes a unit quaternion, as Unity does).
        public static Vector3 operator *(Quaternion rotation, Vector3 point) {
            float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
            float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
            float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
            float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;

            Vector3 res;
            res.x = (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
            res.y = (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z;
            res.z = (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z;
            return res;
        }

        private static bool IsEqualUsingDot(float dot) {
            return dot > 1.0f - kEpsilon;
        }

        // Approximate, as in Unity: the two rotations are (nearly) the same.
        public static bool operator ==(Quaternion lhs, Quaternion rhs) { return IsEqualUsingDot(Dot(lhs, rhs)); }
        public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

        public static float Dot(Quaternion a, Quaternion b) {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        // Angle in degrees between two rotations, 0..180.
        public static float Angle(Quaternion a, Quaternion b) {
            float dot = Math.Min(Math.Abs(Dot(a, b)), 1.0f);
            return IsEqualUsingDot(dot) ? 0.0f : (float)Math.Acos(dot) * 2.0f * Mathf.Rad2Deg;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            float sqr = axis.sqrMagnitude;
            if (sqr < 1e-12f) return identity;
            float mag = (float)Math.Sqrt(sqr);
            double half = angle * Mathf.Deg2Rad * 0.5;
            float s = (float)Math.Sin(half) / mag;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        // Rotation by z degrees around Z, then x around X, then y around Y.
        public static Quaternion Euler(float x, float y, float z) {
            double hx = x * Mathf.Deg2Rad * 0.5, hy = y * Mathf.Deg2Rad * 0.5, hz = z * Mathf.Deg2Rad * 0.5;
            double sx = Math.Sin(hx), cx = Math.Cos(hx);
            double sy = Math.Sin(hy), cy = Math.Cos(hy);
            double sz = Math.Sin(hz), cz = Math.Cos(hz);
            // qy * qx * qz expanded.
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        // Euler angles in degrees, each in [0, 360), such that Euler(eulerAngles) gives this rotation.
        public Vector3 eulerAngles {
            get {
                double qx = x, qy = y, qz = z, qw = w;
                double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
                if (n < 1e-20) return Vector3.zero;
                qx /= n; qy /= n; qz /= n; qw /= n;

                // Rotation matrix elements of R = Ry * Rx * Rz.
                double m00 = 1 - 2 * (qy * qy + qz * qz);
                double m02 = 2 * (qx * qz + qw * qy);
                double m10 = 2 * (qx * qy + qw * qz);
                double m11 = 1 - 2 * (qx * qx + qz * qz);
                double m12 = 2 * (qy * qz - qw * qx);
                double m20 = 2 * (qx * qz - qw * qy);
                double m22 = 1 - 2 * (qx * qx + qy * qy);

                double sinX = -m12;
                double ex, ey, ez;
                if (sinX >= 0.999999) {
                    ex = Math.PI / 2;
                    ey = Math.Atan2(-m20, m00);
                    ez = 0;
                } else if (sinX <= -0.999999) {
                    ex = -Math.PI / 2;
                    ey = Math.Atan2(-m20, m00);
                    ez = 0;
                } else {
                    ex = Math.Asin(sinX);
                    ey = Math.Atan2(m02, m22);
                    ez = Math.Atan2(m10, m11);
                }
                return new Vector3(MakePositive(ex), MakePositive(ey), MakePositive(ez));
            }
            set { this = Euler(value); }
        }

        private static float MakePositive(double radians) {
            double deg = radians * (180.0 / Math.PI);
            deg %= 360.0;
            if (deg < 0) deg += 360.0;
            float f = (float)deg;
            if (f >= 360f || f == 0f) f = 0f; // also turns -0 into 0
            return f;
        }

        public static Quaternion Inverse(Quaternion rotation) {
            float sqr = Dot(rotation, rotation);
            if (sqr < 1e-20f) return new Quaternion(0f, 0f, 0f, 0f);
            float inv = 1f / sqr;
            return new Quaternion(-rotation.x * inv, -rotation.y * inv, -rotation.z * inv, rotation.w * inv);
        }

        public static Quaternion Normalize(Quaternion q) {
            float mag = (float)Math.Sqrt(Dot(q, q));
            if (mag < Mathf.Epsilon) return identity;
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        public Quaternion normalized { get { return Normalize(this); } }

        // Builds a rotation from an orthonormal basis given as columns (right, up, forward).
        private static Quaternion FromBasis(Vector3 right, Vector3 up, Vector3 forward) {
            double m00 = right.x, m01 = up.x, m02 = forward.x;
            double m10 = right.y, m11 = up.y, m12 = forward.y;
            double m20 = right.z, m21 = up.z, m22 = forward.z;
            double trace = m00 + m11 + m22;
            double qx, qy, qz, qw;
            if (trace > 0) {
                double s = Math.Sqrt(trace + 1.0) * 2.0;
                qw = 0.25 * s;
                qx = (m21 - m12) / s;
                qy = (m02 - m20) / s;
                qz = (m10 - m01) / s;
            } else if (m00 > m11 && m00 > m22) {
                double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s;
                qx = 0.25 * s;
                qy = (m01 + m10) / s;
                qz = (m02 + m20) / s;
            } else if (m11 > m22) {
                double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s;
                qx = (m01 + m10) / s;
                qy = 0.25 * s;
                qz = (m12 + m21) / s;
            } else {
                double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s;
                qx = (m02 + m20) / s;
                qy = (m12 + m21) / s;
                qz = 0.25 * s;
            }
            return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
        }

        // Rotation whose forward (Z) axis points along forward and whose up (Y) axis leans toward upwards.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
            Vector3 f = forward.normalized;
            // Unity logs "Look rotation viewing vector is zero" for a zero viewing vector, but
            // this stub only returns identity and logs nothing.
            if (f.sqrMagnitude < 1e-10f) {
                // Unity logs "Look rotation viewing vector is zero" and returns identity.
                return identity;
            }
            Vector3 r = Vector3.Cross(upwards, f);
            float rMag = r.magnitude;
            if (rMag < 1e-6f) {
                // Up is parallel to forward: fall back to the shortest turn from +Z.
                return FromToRotation(Vector3.forward, f);
            }
            r = r / rMag;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

        // Shortest rotation that turns fromDirection onto toDirection.
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
            Vector3 a = fromDirection.normalized;
            Vector3 b = toDirection.normalized;
            if (a.sqrMagnitude < 1e-10f || b.sqrMagnitude < 1e-10f) return identity;
            float d = Vector3.Dot(a, b);
            if (d >= 1f - 1e-6f) return identity;
            if (d <= -1f + 1e-6f) {
                // Opposite: half turn around any axis perpendicular to a.
                Vector3 axis = Vector3.Cross(Vector3.right, a);
                if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
                axis.Normalize();
                return new Quaternion(axis.x, axis.y, axis.z, 0f);
            }
            Vector3 c = Vector3.Cross(a, b);
            return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
            return SlerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t) {
            double dot = Dot(a, b);
            double bx = b.x, by = b.y, bz = b.z, bw = b.w;
            if (dot < 0) {
                dot = -dot;
                bx = -bx; by = -by; bz = -bz; bw = -bw;
            }
            double wa, wb;
            if (dot > 0.9995) {
                wa = 1 - t;
                wb = t;
            } else {
                double theta = Math.Acos(Math.Min(dot, 1.0));
                double sinTheta = Math.Sin(theta);
                wa = Math.Sin((1 - t) * theta) / sinTheta;
                wb = Math.Sin(t * theta) / sinTheta;
            }
            return Normalize(new Quaternion(
                (float)(a.x * wa + bx * wb),
                (float)(a.y * wa + by * wb),
                (float)(a.z * wa + bz * wb),
                (float)(a.w * wa + bw * wb)));
        }

        // Normalised linear interpolation along the shorter arc.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
            return LerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t) {
            float sign = Dot(a, b) < 0f ? -1f : 1f;
            float ta = 1f - t, tb = t * sign;
            return Normalize(new Quaternion(
                a.x * ta + b.x * tb,
                a.y * ta + b.y * tb,
                a.z * ta + b.z * tb,
                a.w * ta + b.w * tb));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
            float angle = Angle(from, to);
            if (angle == 0.0f) return to;
            return SlerpUnclamped(from, to, Math.Min(1.0f, maxDegreesDelta / angle));
        }

        public override bool Equals(object other) {
            return other is Quaternion q && Equals(q);
        }

        /// <summary>
        /// Unlike Unity, which compares each component with float.Equals, this stub uses ==, so a
        /// quaternion with a NaN component is never Equals to itself here.
        /// </summary>
        public bool Equals(Quaternion other) {
            return x == other.x && y == other.y && z == other.z && w == other.w;
        }

        public override int GetHashCode() {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }

        public override string ToString() { return ToString(null, null); }

        public string ToString(string format, IFormatProvider formatProvider) {
            if (string.IsNullOrEmpty(format)) format = "F1";
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return string.Format("({0}, {1}, {2}, {3})",
                Mathf.FormatFloat(x, format, formatProvider), Mathf.FormatFloat(y, format, formatProvider),
                Mathf.FormatFloat(z, format, formatProvider), Mathf.FormatFloat(w, format, formatProvider));
        }
    }
}
