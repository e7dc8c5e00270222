// Stand-in for Unity's UnityEngine.Application, Screen, SystemInfo and their enums (headless desktop player).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine {
    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage {
        Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23,
        Portuguese = 28, Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
    }

    public static class Application {
        /// <summary>
        /// Always LinuxPlayer here; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>
        /// Settable here with a fixed start value; in Unity it is read-only and reflects the
        /// device.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int targetFrameRate { get; set; } = -1;

        // UNITY_PERSISTENT_DATA if set, else ~/.local/share/hexa-game; the folder is created.
        public static string persistentDataPath {
            get {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
                if (string.IsNullOrEmpty(path)) {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    path = Path.Combine(home, ".local", "share", "hexa-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // UNITY_LANGUAGE (an enum name) if set, else the machine's UI culture, else English.
        public static SystemLanguage systemLanguage {
            get {
                string env = Environment.GetEnvironmentVariable("UNITY_LANGUAGE");
                if (Enum.TryParse(env, true, out SystemLanguage lang)) return lang;
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
                    case "zh": return SystemLanguage.Chinese;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.English;
                }
            }
        }

        /// <summary>
        /// Only logs the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        // Sends OnApplicationQuit to every behaviour and sets EngineLoop.QuitRequested for the host.
        public static void Quit() { EngineLoop.Quit(); }
    }

    public static class Screen {
        /// <summary>
        /// Fixed at 720 by 1280; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo {
        // Stable per machine and user.
        public static string deviceUniqueIdentifier {
            get {
                string seed = Environment.MachineName + "/" + Environment.UserName;
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    // Java bridge of Android builds; this player is not Android, so calls are only logged.
    public class AndroidJavaClass : IDisposable {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) {
            Debug.Log("AndroidJavaClass " + className + "." + methodName + " (no Java runtime)");
        }

        /// <summary>
        /// Gives default(T) after logging; Unity on Android calls the Java method and returns its
        /// result.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) {
            CallStatic(methodName, args);
            return default(T);
        }

        public void Dispose() { }
    }
}
