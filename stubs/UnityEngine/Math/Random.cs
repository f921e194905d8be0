// Stand-in for UnityEngine's Random (Unity is not on this machine): plain math with Unity's semantics.
using System;

namespace UnityEngine
{
    // Xorshift128 like Unity's. Unity seeds from the clock at start; here the start seed is fixed so
    // that runs repeat (InitState changes it).
    public static class Random
    {
        static uint s_X, s_Y, s_Z, s_W;

        static Random() { InitState(0x5EED); }

        public static void InitState(int seed)
        {
            s_X = (uint)seed;
            s_Y = s_X * 1812433253U + 1U;
            s_Z = s_Y * 1812433253U + 1U;
            s_W = s_Z * 1812433253U + 1U;
        }

        static uint Next()
        {
            uint t = s_X ^ (s_X << 11);
            s_X = s_Y; s_Y = s_Z; s_Z = s_W;
            s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
            return s_W;
        }

        // In [0, 1], both ends included.
        internal static float value { get { return (Next() & 0x007FFFFFU) / 8388607.0F; } }

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // max excluded; with min > max the result lies in (max, min]; with min == max it is min.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return (int)(minInclusive + (long)(Next() % (ulong)((long)maxExclusive - minInclusive)));
            if (minInclusive > maxExclusive) return (int)(minInclusive - (long)(Next() % (ulong)((long)minInclusive - maxExclusive)));
            return minInclusive;
        }
    }
}
