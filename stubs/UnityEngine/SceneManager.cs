// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene replaces the scene's root objects at the end of
// the frame (DontDestroyOnLoad ones stay) and raises sceneLoaded, where the host builds the new scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single, Additive }

    public struct Scene {
        public string name { get; internal set; }
    }

    public static class SceneManager {
        static Scene active = new Scene { name = "" };
        static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void ResetState() {
            active = new Scene { name = "" };
            pending = null;
        }

        internal static void ApplyPendingLoad() {
            if (pending == null) return;
            string name = pending;
            pending = null;
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in EngineLoop.AllGameObjects()) {
                if (go.transform.parent == null && !go.dontDestroyOnLoad) roots.Add(go);
            }
            foreach (GameObject go in roots) EngineLoop.DestroyNow(go);
            active = new Scene { name = name };
            Debug.Log("Scene loaded: " + name);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
