// Stand-in for Unity's UnityEngine.Time: engine time advanced by EngineLoop.Frame (fixed step, no real clock).
namespace UnityEngine {
    public static class Time {
        public const float Step = 1f / 60f;

        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
