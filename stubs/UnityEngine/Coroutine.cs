// Stand-in for Unity's coroutine types (Coroutine, YieldInstruction, WaitForSeconds), stepped by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeAt;
        int yieldedFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
            Coroutine c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            EngineLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        internal void Stop() {
            done = true;
            EngineLoop.coroutines.Remove(this);
        }

        internal bool Ready() {
            if (done) return false;
            if (waitingOn is Coroutine other) return other.done;
            if (Time.frameCount <= yieldedFrame) return false;
            if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
            // Any other yielded value, null included, resumes next frame; Unity waits longer on
            // some, such as an AsyncOperation until it finishes.
            return true;
        }

        // Runs the routine until its next yield; a yielded IEnumerator runs nested at once.
        internal void Step() {
            while (!done) {
                if (owner == null || !owner.gameObject.activeInHierarchy) { Stop(); return; }
                if (stack.Count == 0) { Stop(); return; }
                IEnumerator top = stack.Peek();
                bool moved;
                try {
                    moved = top.MoveNext();
                } catch (Exception e) {
                    EngineLoop.ReportException(e);
                    Stop();
                    return;
                }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = y;
                yieldedFrame = Time.frameCount;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
