// Stand-in for Unity's UnityEngine.Random: seeded generator (seed from UNITY_RANDOM_SEED, else 1; InitState resets it,
// and so does each fresh start of the player).
using System;

namespace UnityEngine {
    public static class Random {
        static System.Random rng = new System.Random(InitialSeed());

        internal static int InitialSeed() {
            string s = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
            return int.TryParse(s, out int seed) ? seed : 1;
        }

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // Integer range: min inclusive, max exclusive (min when the range is empty).
        public static int Range(int min, int max) {
            if (max <= min) return min;
            return rng.Next(min, max);
        }

        // Float range: both ends inclusive.
        public static float Range(float min, float max) {
            double t = rng.Next(0, 1 << 24) / (double)((1 << 24) - 1);
            return (float)(min + (max - min) * t);
        }
    }
}
