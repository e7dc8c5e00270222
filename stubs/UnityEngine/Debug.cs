// Stand-in for Unity's UnityEngine.Debug: log lines go to standard output with a level prefix.
using System;

namespace UnityEngine {
    public static class Debug {
        // The host runs like the Editor, a development build; UNITY_DEBUG_BUILD=0 runs it as a release build.
        public static bool isDebugBuild { get { return Environment.GetEnvironmentVariable("UNITY_DEBUG_BUILD") != "0"; } }

        static void Write(string level, object message) { Console.Out.WriteLine("[" + level + "] " + message); }

        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
    }
}
