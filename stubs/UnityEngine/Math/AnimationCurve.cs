// Stand-in for Unity's UnityEngine.AnimationCurve (and Keyframe): keyed float curve evaluated with cubic Hermite segments.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        public Keyframe(float time, float value) {
            m_Time = time;
            m_Value = value;
            m_InTangent = 0f;
            m_OutTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent) {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
        }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        // Slopes (value per unit time) arriving at and leaving the key; infinity makes the segment stepped.
        public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
        public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
    }

    [Serializable]
    public class AnimationCurve : IEquatable<AnimationCurve>
    {
        private readonly List<Keyframe> m_Keys = new List<Keyframe>();
        /// <summary>
        /// No setter for either wrap mode exists here, so both stay ClampForever, and Evaluate
        /// returns the first or last key's value for times outside the keys. In Unity, the
        /// preWrapMode and postWrapMode properties can switch a curve to Loop or PingPong.
        /// </summary>
        private WrapMode m_PreWrapMode = WrapMode.ClampForever;
        private WrapMode m_PostWrapMode = WrapMode.ClampForever;

        public AnimationCurve(params Keyframe[] keys) {
            SetKeys(keys);
        }

        public AnimationCurve() {
        }

        private void SetKeys(Keyframe[] keys) {
            m_Keys.Clear();
            if (keys == null) return;
            m_Keys.AddRange(keys);
            SortKeys();
        }

        private void SortKeys() {
            // Stable sort by time.
            for (int i = 1; i < m_Keys.Count; i++) {
                Keyframe k = m_Keys[i];
                int j = i - 1;
                while (j >= 0 && m_Keys[j].time > k.time) {
                    m_Keys[j + 1] = m_Keys[j];
                    j--;
                }
                m_Keys[j + 1] = k;
            }
        }

        public float Evaluate(float time) {
            int count = m_Keys.Count;
            if (count == 0) return 0f;
            Keyframe first = m_Keys[0];
            Keyframe last = m_Keys[count - 1];
            if (count == 1) return first.value;

            float start = first.time;
            float end = last.time;
            float range = end - start;

            if (time < start) {
                if (range > 0f && m_PreWrapMode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, range);
                else if (range > 0f && m_PreWrapMode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, range);
                else return first.value;
            } else if (time > end) {
                if (range > 0f && m_PostWrapMode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, range);
                else if (range > 0f && m_PostWrapMode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, range);
                else return last.value;
            }

            // Last key whose time is <= time.
            int lo = 0, hi = count - 1;
            while (hi - lo > 1) {
                int mid = (lo + hi) / 2;
                if (m_Keys[mid].time <= time) lo = mid;
                else hi = mid;
            }
            Keyframe k0 = m_Keys[lo];
            Keyframe k1 = m_Keys[hi];
            if (time <= k0.time) return k0.value;
            if (time >= k1.time) return k1.value;
            return HermiteInterpolate(time, k0, k1);
        }

        private static float HermiteInterpolate(float time, Keyframe k0, Keyframe k1) {
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k0.value;
            float m0 = k0.outTangent;
            float m1 = k1.inTangent;
            // An infinite tangent makes the segment stepped: hold the left value.
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;

            float t = (time - k0.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * k0.value + h10 * dt * m0 + h01 * k1.value + h11 * dt * m1;
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) {
            return Linear(timeStart, value, timeEnd, value);
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
            if (timeStart == timeEnd) {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0f, tangent),
                new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
            if (timeStart == timeEnd) {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0f, 0f),
                new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public bool Equals(AnimationCurve other) {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            if (m_PreWrapMode != other.m_PreWrapMode || m_PostWrapMode != other.m_PostWrapMode) return false;
            if (m_Keys.Count != other.m_Keys.Count) return false;
            for (int i = 0; i < m_Keys.Count; i++) {
                if (!m_Keys[i].Equals(other.m_Keys[i])) return false;
            }
            return true;
        }

        public override bool Equals(object o) {
            return Equals(o as AnimationCurve);
        }

        public override int GetHashCode() {
            int hash = m_Keys.Count;
            foreach (Keyframe k in m_Keys) hash = hash * 31 + k.time.GetHashCode() ^ k.value.GetHashCode();
            return hash;
        }
    }
}
