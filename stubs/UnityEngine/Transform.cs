// Stand-in for Unity's UnityEngine.Transform (headless): hierarchy, siblings, local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTrs;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        protected Transform() { }

        public Transform parent {
            get { return parentTrs; }
            set { SetParent(value, true); }
        }

        public Transform root {
            get {
                Transform t = this;
                while (t.parentTrs != null) t = t.parentTrs;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// This stub iterates a copy of the child list taken when the loop starts, so reparenting
        /// inside the loop doesn't change what is visited; Unity's enumerator reads the live
        /// children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            if (newParent == parentTrs) return;
            for (Transform t = newParent; t != null; t = t.parentTrs) {
                if (t == this) { Debug.LogError("Cannot make a transform a child of itself."); return; }
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentTrs != null) parentTrs.children.Remove(this);
            parentTrs = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            gameObject.RefreshTree();
        }

        // Links without moving or running messages (used while cloning).
        internal void SetParentRaw(Transform newParent) {
            parentTrs = newParent;
            newParent.children.Add(this);
        }

        /// <summary>
        /// A transform with no parent always reports 0 here and SetSiblingIndex ignores it, while
        /// Unity gives and changes its place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parentTrs != null ? parentTrs.children.IndexOf(this) : 0; }

        public void SetSiblingIndex(int index) {
            if (parentTrs == null) return;
            List<Transform> list = parentTrs.children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // Finds a descendant by name, or by a path of names separated by '/'.
        public Transform Find(string path) {
            Transform current = this;
            foreach (string part in path.Split('/')) {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in current.children) {
                    if (c.name == part) { next = c; break; }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Vector3 localPosition {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 lossyScale {
            get { return parentTrs == null ? localScl : Vector3.Scale(parentTrs.lossyScale, localScl); }
        }

        public Vector3 position {
            get { return parentTrs == null ? localPos : parentTrs.TransformPoint(localPos); }
            set { localPos = parentTrs == null ? value : parentTrs.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentTrs == null ? localRot : parentTrs.rotation * localRot; }
            set { localRot = parentTrs == null ? value : Quaternion.Inverse(parentTrs.rotation) * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
