// Stand-in for Unity's UnityEngine.GameObject (headless): components, active state, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroyOnLoad;
        readonly Transform trs;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) {
            this.name = name;
            // Every object gets a RectTransform so both UI and world code find the transform they expect.
            trs = new RectTransform();
            trs.gameObject = this;
            components.Add(trs);
            EngineLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name) {
            foreach (Type t in components) {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }

        public Transform transform { get { return trs; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored as the layer in this stub, while Unity accepts only layers 0 to 31 and
        /// logs an error for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy {
            get {
                if (isDestroyed || !activeSelfFlag) return false;
                Transform p = trs.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value) {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            RefreshTree();
        }

        // Runs Awake/OnEnable/OnDisable on this object and its children to match the active state.
        internal void RefreshTree() {
            if (isDestroyed) return;
            foreach (Component c in components.ToArray()) {
                if (c is Behaviour b) b.RefreshState();
            }
            foreach (Transform child in trs.children.ToArray()) child.gameObject.RefreshTree();
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// This stub ignores [RequireComponent] and [DisallowMultipleComponent] on the new type.
        /// Unity adds the required components first and refuses a second copy of a disallowed one.
        /// </summary>
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            EngineLoop.RegisterComponent(c);
            if (c is Behaviour b) b.RefreshState();
            return c;
        }

        // Adds a component made elsewhere (the cloner) without running its messages.
        internal void AttachRaw(Component c) {
            c.gameObject = this;
            components.Add(c);
            EngineLoop.RegisterComponent(c);
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (!c.isDestroyed && c is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type) {
            foreach (Component c in components) {
                if (!c.isDestroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() {
            List<T> list = new List<T>();
            foreach (Component c in components) {
                if (!c.isDestroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in trs.children) {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in trs.children) child.gameObject.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>() {
            for (Transform t = trs; t != null; t = t.parent) {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // Finds an active object by name, or by path from a root object when the name holds '/'.
        public static GameObject Find(string name) {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            if (path.Contains("/")) {
                int slash = path.IndexOf('/');
                string rootName = path.Substring(0, slash);
                foreach (GameObject go in EngineLoop.AllGameObjects()) {
                    if (go.trs.parent != null || go.name != rootName || !go.activeInHierarchy) continue;
                    Transform t = go.trs.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.AllGameObjects()) {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }
}
