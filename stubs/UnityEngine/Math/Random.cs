// Stand-in for UnityEngine's Random (math value types), written for this project's calls.
namespace UnityEngine
{
    /// <summary>The engine's shared random source; InitState(seed) makes runs repeatable.</summary>
    public static partial class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>An int in [min, max): max is excluded; min when they are equal; in (max, min] when min &gt; max.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return (int)rng.NextInt64(min, max);
            if (min > max) return (int)(min - rng.NextInt64(0, (long)min - max));
            return min;
        }
    }
}
