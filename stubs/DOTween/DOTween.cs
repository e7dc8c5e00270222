// Stand-in for DOTween's DG.Tweening.DOTween: keeps the running tweens and steps them on the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public static class DOTween {
        static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        public static Sequence Sequence() {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        internal static Tweener To(object target, float duration, Action startup, Action<float> apply) {
            Tweener t = new Tweener(target, duration, startup, apply);
            Add(t);
            return t;
        }

        internal static void Add(Tween t) {
            if (!hooked) {
                hooked = true;
                EngineLoop.OnUpdate += Step;
            }
            active.Add(t);
        }

        internal static void Detach(Tween t) {
            active.Remove(t);
        }

        // Kills the top-level tweens of a target (tweens nested in a Sequence are left alone).
        internal static int KillTarget(object target, bool complete) {
            int count = 0;
            for (int i = active.Count - 1; i >= 0; i--) {
                Tween t = active[i];
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                count++;
                if (complete && t.loops >= 0 && !t.completed) {
                    t.StartupOnce();
                    t.Goto(t.duration);
                    t.Complete();
                }
                t.killed = true;
                t.playing = false;
            }
            return count;
        }

        static void Step() {
            float dt = Time.deltaTime;
            Tween[] snapshot = active.ToArray();
            for (int i = 0; i < snapshot.Length; i++) {
                Tween t = snapshot[i];
                if (t.killed) continue;
                if (t.TargetGone) {
                    t.killed = true;
                    continue;
                }
                if (!t.playing || t.completed) continue;
                try {
                    t.Advance(dt);
                } catch (Exception e) {
                    EngineLoop.ReportException(e);
                }
            }
            active.RemoveAll(t => t.killed);
        }
    }
}
