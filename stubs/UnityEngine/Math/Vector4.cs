// Stand-in for Unity's UnityEngine.Vector4: a four-component vector.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// In this stub the type holds only its fields, zero, equality and formatting, while Unity's
    /// Vector4 also has arithmetic operators, Dot, Lerp, magnitude and more.
    /// </summary>
    [Serializable]
    public struct Vector4 : IEquatable<Vector4>, IFormattable
    {
        public const float kEpsilon = 0.00001f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

        // Approximate, as in Unity: squared distance below 1e-5 squared.
        public static bool operator ==(Vector4 lhs, Vector4 rhs) {
            float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y, dz = lhs.z - rhs.z, dw = lhs.w - rhs.w;
            return dx * dx + dy * dy + dz * dz + dw * dw < kEpsilon * kEpsilon;
        }

        public static bool operator !=(Vector4 lhs, Vector4 rhs) { return !(lhs == rhs); }

        public override bool Equals(object other) {
            return other is Vector4 v && Equals(v);
        }

        public bool Equals(Vector4 other) {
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
