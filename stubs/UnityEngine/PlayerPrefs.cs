// Stand-in for Unity's UnityEngine.PlayerPrefs: a JSON file (UNITY_PLAYERPREFS, else playerprefs.json under
// Application.persistentDataPath), written on every Set and on Save.
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine {
    public static class PlayerPrefs {
        static JObject data;
        static string loadedPath;

        static string FilePath {
            get {
                string env = System.Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(env) ? Path.Combine(Application.persistentDataPath, "playerprefs.json") : env;
            }
        }

        static JObject Data {
            get {
                string path = FilePath;
                if (data == null || loadedPath != path) {
                    loadedPath = path;
                    data = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            JToken t = Data[key];
            return t != null && t.Type == JTokenType.Integer ? (int)t : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            JToken t = Data[key];
            return t != null && t.Type == JTokenType.String ? (string)t : defaultValue;
        }

        public static void SetInt(string key, int value) { Data[key] = value; Save(); }

        public static void SetString(string key, string value) { Data[key] = value; Save(); }

        public static void Save() {
            string path = FilePath;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, Data.ToString());
        }
    }
}
