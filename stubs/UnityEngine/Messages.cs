// Stand-in for Unity's message calls (Awake, Update, ...): finds the methods by reflection, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    internal static class Messages {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int paramCount) {
            var key = (type, name, paramCount);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(flags)) {
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition) {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        internal static bool Has(Type type, string name) { return Find(type, name, 0) != null; }

        // Calls the message if the behaviour has it; an exception is logged (as Unity does) and not thrown.
        internal static object Send(Behaviour target, string name, object arg = null, bool withArg = false) {
            MethodInfo m = Find(target.GetType(), name, withArg ? 1 : 0);
            if (m == null) return null;
            try {
                object result = m.Invoke(target, withArg ? new object[] { arg } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb && name == "Start") {
                    return mb.StartCoroutine(routine);
                }
                return result;
            } catch (TargetInvocationException e) {
                EngineLoop.ReportException(e.InnerException ?? e);
            } catch (Exception e) {
                EngineLoop.ReportException(e);
            }
            return null;
        }
    }
}
