// Stand-in for Unity's UnityEngine.JsonUtility: Newtonsoft.Json limited to public fields and [SerializeField] fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
    public static class JsonUtility {
        class FieldsOnlyResolver : DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
                List<MemberInfo> members = new List<MemberInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                List<Type> chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
                foreach (Type t in chain) {
                    foreach (FieldInfo f in t.GetFields(flags)) {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.Name.Contains("<")) continue;
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        /// <summary>
        /// Newtonsoft accepts more than Unity does. A top-level array or primitive is serialized,
        /// dictionaries are written, and nested types need no [Serializable], while Unity's
        /// JsonUtility supports none of these.
        /// </summary>
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings {
            ContractResolver = new FieldsOnlyResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint) {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json) {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }
    }
}
