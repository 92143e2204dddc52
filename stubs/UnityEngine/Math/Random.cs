// Stand-in for Unity's UnityEngine.Random: repeatable pseudo-random numbers (fixed seed 0).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random(0);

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
    }
}
