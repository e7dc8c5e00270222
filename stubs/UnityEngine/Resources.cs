// Stand-in for Unity's UnityEngine.Resources: loads files from a resources folder (UNITY_RESOURCES, else
// Resources next to the running assembly, else src/Resources found upward from the current directory).
using System;
using System.IO;

namespace UnityEngine {
    public static class Resources {
        static readonly string[] TextExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml" };

        static string Root {
            get {
                string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return env;
                string nextToAssembly = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(nextToAssembly)) return nextToAssembly;
                for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent) {
                    string candidate = Path.Combine(d.FullName, "src", "Resources");
                    if (Directory.Exists(candidate)) return candidate;
                }
                return nextToAssembly;
            }
        }

        static string FindFile(string path) {
            string root = Root;
            string baseName = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(baseName);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(baseName);
            foreach (string f in Directory.GetFiles(dir)) {
                if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // Text files give a TextAsset; another asset type gives a blank placeholder named after the path.
        static Object Load(string path, Type type) {
            string file = FindFile(path);
            if (file == null) return null;
            Object result;
            bool isText = Array.IndexOf(TextExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
            if (isText && type.IsAssignableFrom(typeof(TextAsset))) {
                result = new TextAsset(File.ReadAllBytes(file));
            } else if (type == typeof(Object) || type == typeof(GameObject)) {
                // A non-text file requested as Object or GameObject gives null here even though
                // the file exists, while Unity would return the loaded asset, such as a prefab.
                return null;
            } else {
                result = (Object)Activator.CreateInstance(type, true);
            }
            result.name = Path.GetFileName(path);
            return result;
        }
    }
}
