// Host-facing frame loop of the headless Unity stand-in (not a Unity API): runs messages, coroutines, Invokes,
// delayed destroys and scene loads in the order of Unity's player loop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class EngineLoop {
        internal class PendingInvoke {
            public MonoBehaviour target;
            public string method;
            public float at;
        }

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();

        // Per-frame work of other stand-ins (tweens, timers, HTTP callbacks) runs here, after Update and coroutines.
        public static event Action OnUpdate;

        public static bool QuitRequested { get; private set; }

        // Exceptions thrown by game code during messages and coroutines (logged, not thrown, as in Unity).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void Frame() {
            Time.frameCount++;
            // Every frame advances by the same fixed Time.Step, so deltaTime and
            // realtimeSinceStartup never follow wall-clock time as they do in Unity.
            Time.unscaledDeltaTime = Time.Step;
            Time.deltaTime = Time.Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.Step;
            Time.realtimeSinceStartup += Time.Step;
            Input.BeginFrame();

            foreach (Behaviour b in behaviours.ToArray()) {
                if (b.running && !b.started && !b.isDestroyed) {
                    b.started = true;
                    Messages.Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame, in step with Update; Unity runs it zero or
            // more times a frame, by fixedDeltaTime.
            SendAll("FixedUpdate");
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.Ready()) c.Step();
            }
            foreach (PendingInvoke inv in invokes.ToArray()) {
                if (inv.at > Time.time) continue;
                invokes.Remove(inv);
                if (inv.target == null) continue;
                Messages.Send(inv.target, inv.method);
            }
            if (OnUpdate != null) {
                foreach (Action handler in OnUpdate.GetInvocationList()) {
                    try {
                        handler();
                    } catch (Exception e) {
                        ReportException(e);
                    }
                }
            }
            SendAll("LateUpdate");

            foreach (var entry in destroyQueue.ToArray()) {
                if (entry.at > Time.time) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
            SceneManager.ApplyPendingLoad();
            Input.EndFrame();
        }

        // Host/tests: destroys every object and clears time, timers and the scene, as a fresh start of the player.
        public static void Reset() {
            foreach (GameObject go in gameObjects.ToArray()) {
                if (go.transform.parent == null) DestroyNow(go);
            }
            coroutines.Clear();
            invokes.Clear();
            UniRx.EngineScheduler.Instance.Clear();
            destroyQueue.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Random.InitState(Random.InitialSeed());
            Time.timeScale = 1f;
            SceneManager.ResetState();
        }

        // Tells every behaviour the application gained (true) or lost (false) focus, with the matching pause message.
        public static void SendFocus(bool focus) {
            SendAll("OnApplicationFocus", focus, true);
            SendAll("OnApplicationPause", !focus, true);
        }

        public static void Quit() {
            if (QuitRequested) return;
            QuitRequested = true;
            SendAll("OnApplicationQuit");
        }

        static void SendAll(string message, object arg = null, bool withArg = false) {
            foreach (Behaviour b in behaviours.ToArray()) {
                if (!b.running || b.isDestroyed) continue;
                if (!b.started && message.EndsWith("Update")) continue;
                Messages.Send(b, message, arg, withArg);
            }
        }

        internal static void ReportException(Exception e) {
            Exceptions.Add(e);
            Console.Out.WriteLine("[Exception] " + e);
        }

        internal static void Register(GameObject go) { gameObjects.Add(go); }

        internal static void RegisterComponent(Component c) {
            if (c is Behaviour b) behaviours.Add(b);
        }

        internal static IEnumerable<GameObject> AllGameObjects() { return gameObjects.ToArray(); }

        // Live objects of a type (GameObject or component) on active objects, in creation order.
        internal static IEnumerable<Object> FindAll(Type type) {
            foreach (GameObject go in gameObjects.ToArray()) {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (Component c in go.components.ToArray()) {
                    if (!c.isDestroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) {
            destroyQueue.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj) {
            if (ReferenceEquals(obj, null) || obj.isDestroyed) return;
            if (obj is GameObject go) {
                List<GameObject> tree = new List<GameObject>();
                Collect(go.transform, tree);
                foreach (GameObject g in tree) {
                    foreach (Component c in g.components.ToArray()) {
                        if (c is Behaviour b && b.running) { b.running = false; Messages.Send(b, "OnDisable"); }
                    }
                }
                foreach (GameObject g in tree) {
                    foreach (Component c in g.components.ToArray()) {
                        if (c is Behaviour b && b.awoken) Messages.Send(b, "OnDestroy");
                    }
                }
                Transform parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                foreach (GameObject g in tree) {
                    foreach (Component c in g.components) Forget(c);
                    g.isDestroyed = true;
                    gameObjects.Remove(g);
                }
            } else if (obj is Component comp) {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                if (comp is Behaviour b) {
                    if (b.running) { b.running = false; Messages.Send(b, "OnDisable"); }
                    if (b.awoken) Messages.Send(b, "OnDestroy");
                }
                comp.gameObject?.components.Remove(comp);
                Forget(comp);
            } else {
                obj.isDestroyed = true;
            }
        }

        static void Forget(Component c) {
            c.isDestroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
            if (c is MonoBehaviour mb) {
                foreach (Coroutine co in coroutines.ToArray()) if (co.owner == mb) co.Stop();
                invokes.RemoveAll(i => i.target == mb);
            }
        }

        static void Collect(Transform t, List<GameObject> into) {
            into.Add(t.gameObject);
            foreach (Transform child in t.children) Collect(child, into);
        }
    }
}
