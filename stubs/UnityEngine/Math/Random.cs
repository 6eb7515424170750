// Stand-in for UnityEngine.Random (Unity engine; not available off Unity).
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// The fixed seed 0 makes every run repeat. Unity seeds differently at startup.
        /// </summary>
        private static System.Random rng = new System.Random(0);

        public static void InitState(int seed) { rng = new System.Random(seed); }

        public static float value => rng.Next(0, 16777217) / 16777216f;

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return minInclusive + (int)(rng.NextInt64((long)maxExclusive - minInclusive));
            if (minInclusive > maxExclusive) return minInclusive - (int)(rng.NextInt64((long)minInclusive - maxExclusive));
            return minInclusive;
        }
    }
}
