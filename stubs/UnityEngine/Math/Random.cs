// Stand-in for Unity's UnityEngine.Random: repeatable pseudo-random numbers (fixed default seed 0, reseed with InitState).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random(0);

        public static void InitState(int seed) {
            s_Rng = new System.Random(seed);
        }

        private static double NextDouble() { return s_Rng.NextDouble(); }

        // Uniform in [0, 1] (inclusive at both ends after float rounding).
        public static float value { get { return (float)NextDouble(); } }

        // Float from min to max (either order), as Unity.
        public static float Range(float minInclusive, float maxInclusive) {
            return minInclusive + (float)((maxInclusive - (double)minInclusive) * NextDouble());
        }

        // Int from min (inclusive) to max (exclusive); min when min >= max.
        public static int Range(int minInclusive, int maxExclusive) {
            if (minInclusive >= maxExclusive) return minInclusive;
            return (int)(minInclusive + s_Rng.NextInt64((long)maxExclusive - minInclusive));
        }

        // Uniform point inside the unit sphere.
        public static Vector3 insideUnitSphere {
            get {
                while (true) {
                    float x = (float)(NextDouble() * 2.0 - 1.0);
                    float y = (float)(NextDouble() * 2.0 - 1.0);
                    float z = (float)(NextDouble() * 2.0 - 1.0);
                    if (x * x + y * y + z * z <= 1f) return new Vector3(x, y, z);
                }
            }
        }

        // Uniform point inside the unit circle.
        public static Vector2 insideUnitCircle {
            get {
                while (true) {
                    float x = (float)(NextDouble() * 2.0 - 1.0);
                    float y = (float)(NextDouble() * 2.0 - 1.0);
                    if (x * x + y * y <= 1f) return new Vector2(x, y);
                }
            }
        }

        // Uniform point on the surface of the unit sphere.
        public static Vector3 onUnitSphere {
            get {
                double z = NextDouble() * 2.0 - 1.0;
                double phi = NextDouble() * 2.0 * Math.PI;
                double r = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
                return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
            }
        }

        // Uniformly distributed rotation (Shoemake's method).
        public static Quaternion rotation {
            get {
                double u1 = NextDouble(), u2 = NextDouble(), u3 = NextDouble();
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                double t2 = 2.0 * Math.PI * u2, t3 = 2.0 * Math.PI * u3;
                return new Quaternion((float)(a * Math.Sin(t2)), (float)(a * Math.Cos(t2)),
                                      (float)(b * Math.Sin(t3)), (float)(b * Math.Cos(t3)));
            }
        }

        public static Quaternion rotationUniform { get { return rotation; } }

        public static Color ColorHSV() { return ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f); }

        public static Color ColorHSV(float hueMin, float hueMax) { return ColorHSV(hueMin, hueMax, 0f, 1f, 0f, 1f, 1f, 1f); }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax) {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, 0f, 1f, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax) {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, valueMin, valueMax, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax) {
            float h = Mathf.Lerp(hueMin, hueMax, value);
            float s = Mathf.Lerp(saturationMin, saturationMax, value);
            float v = Mathf.Lerp(valueMin, valueMax, value);
            Color result = Color.HSVToRGB(h, s, v, true);
            result.a = Mathf.Lerp(alphaMin, alphaMax, value);
            return result;
        }
    }
}
