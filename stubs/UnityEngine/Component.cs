// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour (headless).
using System;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner?.transform; } }

        public string tag {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        internal override string GetName() { return owner != null ? owner.name : base.GetName(); }

        internal override void SetName(string value) {
            if (owner != null) owner.name = value;
            else base.SetName(value);
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component {
        bool enabledFlag = true;
        internal bool awoken;
        internal bool running;   // OnEnable has run and OnDisable has not
        internal bool started;

        public bool enabled {
            get { return enabledFlag; }
            set {
                if (enabledFlag == value) return;
                enabledFlag = value;
                RefreshState();
            }
        }

        public bool isActiveAndEnabled { get { return running; } }

        // Brings Awake/OnEnable/OnDisable up to date with the object's active state and `enabled`.
        internal void RefreshState() {
            if (isDestroyed || owner == null) return;
            bool goActive = owner.activeInHierarchy;
            if (goActive && !awoken) {
                awoken = true;
                Messages.Send(this, "Awake");
                if (isDestroyed) return;
                goActive = owner.activeInHierarchy;
            }
            bool should = goActive && enabledFlag;
            if (should && !running) {
                running = true;
                Messages.Send(this, "OnEnable");
            } else if (!should && running) {
                running = false;
                Messages.Send(this, "OnDisable");
                if (!goActive && this is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }
    }
}
