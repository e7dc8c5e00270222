// Stand-in for Unity's UnityEngine.MonoBehaviour (headless): coroutines, Invoke; messages come from EngineLoop.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) {
            return StartCoroutineNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName) {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value) {
            MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, value == null ? null : new object[] { value });
            return StartCoroutineNamed(routine, methodName);
        }

        Coroutine StartCoroutineNamed(IEnumerator routine, string methodName) {
            if (routine == null) return null;
            if (owner == null || !owner.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine) {
            foreach (Coroutine c in EngineLoop.coroutines.ToArray()) {
                if (c.owner == this && c.root == routine) c.Stop();
            }
        }

        public void StopCoroutine(string methodName) {
            foreach (Coroutine c in EngineLoop.coroutines.ToArray()) {
                if (c.owner == this && c.methodName == methodName) c.Stop();
            }
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in EngineLoop.coroutines.ToArray()) {
                if (c.owner == this) c.Stop();
            }
        }

        /// <summary>
        /// A method name that is not found is skipped silently when due, unlike Unity, which logs
        /// an error.
        /// </summary>
        public void Invoke(string methodName, float time) {
            EngineLoop.invokes.Add(new EngineLoop.PendingInvoke { target = this, method = methodName, at = Time.time + time });
        }
    }
}
