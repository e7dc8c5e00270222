// Stand-in for Unity's Object.Instantiate: copies a GameObject hierarchy with its components. Engine stand-in
// components copy all their fields, game scripts their serialized ones (public or [SerializeField]);
// lists, arrays and [Serializable] objects are copied deeply, references into the copied hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    internal static class Cloner {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays) {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                // Copies private non-serialized fields too; Unity copies only the serialized
                // fields of such assets.
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map)) {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, false);
            }
            if (parent != null) {
                Transform t = root.transform;
                if (worldPositionStays) {
                    t.SetParent(parent, true);
                } else {
                    Vector3 lp = t.localPosition;
                    Quaternion lr = t.localRotation;
                    Vector3 ls = t.localScale;
                    t.SetParent(parent, false);
                    t.localPosition = lp; t.localRotation = lr; t.localScale = ls;
                }
            }
            root.RefreshTree();
            if (original is Component c) return (Object)map[c];
            return root;
        }

        // Builds the objects, transforms and (blank) components; fields are copied afterwards.
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map) {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.tag = src.tag;
            dst.layer = src.layer;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (st is RectTransform sr && dt is RectTransform dr) {
                dr.sizeDelta = sr.sizeDelta;
                dr.pivot = sr.pivot;
            }
            foreach (Component c in src.components) {
                if (c is Transform || c.isDestroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.AttachRaw(copy);
                map[c] = copy;
            }
            // Children are made while detached (inactive parent chain is not yet set), so no message runs early.
            foreach (Transform child in st.children) {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParentRaw(dt);
            }
            return dst;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, bool all) {
            Type stop = from is Object ? typeof(Object) : typeof(object);
            for (Type t = from.GetType(); t != null && t != stop; t = t.BaseType) {
                if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                bool engineType = all || t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields)) {
                    if (f.IsLiteral || f.IsInitOnly && !engineType) continue;
                    if (!engineType && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) && !engineType) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth) {
            // A null field stays null; Unity's serializer fills a serialized null list, array or
            // [Serializable] field with an empty instance.
            if (value == null) return null;
            Type type = value.GetType();
            // Structs are copied whole, so a list or array inside one stays shared with the
            // original; Unity's serializer gives the copy its own.
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate || type.IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (depth > 8) return value;
            // An object reached twice maps to one shared copy; Unity's serializer, without
            // SerializeReference, copies it separately for each field.
            if (map.TryGetValue(value, out object done)) return done;
            if (value is Array array) {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                IList list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            bool systemType = type.Namespace != null && type.Namespace.StartsWith("System");
            bool serializable = !systemType && (type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly);
            // Types Unity doesn't serialize, such as Dictionary, stay the same shared instance
            // here; in Unity the copy keeps its initial value.
            if (!serializable || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return value;
            object obj = Activator.CreateInstance(type, true);
            map[value] = obj;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(Fields)) {
                    if (f.IsLiteral) continue;
                    f.SetValue(obj, CopyValue(f.GetValue(value), map, depth + 1));
                }
            }
            return obj;
        }
    }
}
