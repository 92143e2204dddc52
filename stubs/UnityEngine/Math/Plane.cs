// Stand-in for Unity's UnityEngine.Plane: infinite plane (unit normal, distance from origin) with ray casts.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Plane : IFormattable
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint) {
            m_Normal = Vector3.Normalize(inNormal);
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        // enter is the distance along the ray to the plane; false (enter 0) when parallel,
        // false with a negative enter when the plane is behind the ray.
        public bool Raycast(Ray ray, out float enter) {
            float vdot = Vector3.Dot(ray.direction, m_Normal);
            float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Mathf.Approximately(vdot, 0.0f)) {
                enter = 0.0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0.0f;
        }

        public override string ToString() { return ToString(null, null); }

        public string ToString(string format, IFormatProvider formatProvider) {
            if (string.IsNullOrEmpty(format)) format = "F1";
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return string.Format("(normal:{0}, distance:{1})",
                m_Normal.ToString(format, formatProvider), Mathf.FormatFloat(m_Distance, format, formatProvider));
        }
    }
}
