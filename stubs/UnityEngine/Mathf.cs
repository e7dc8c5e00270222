// Stand-in for Unity's UnityEngine.Mathf (float maths helpers).
using System;

namespace UnityEngine {
    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }
    }
}
