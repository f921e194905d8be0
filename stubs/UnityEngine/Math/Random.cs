// Stand-in for UnityEngine's Random (Unity is not on this machine): System.Random from a fixed seed
// when the program starts, so that runs repeat (InitState starts it from another).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random(0);

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        /// <summary>A number between the two.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (float)s_Rng.NextDouble();
        }

        /// <summary>A whole number from min up to max, max left out.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return s_Rng.Next(minInclusive, maxExclusive);
        }
    }
}
