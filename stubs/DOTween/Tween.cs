// Stand-in for DOTween's DG.Tweening.Tween / Tweener / Sequence: tweens advanced by the engine clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public abstract class Tween {
        internal object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal bool playing = true;
        internal bool killed;
        internal bool completed;
        internal bool started;
        internal bool nested;
        internal float position;
        internal int completedLoops;

        public bool IsActive() {
            return !killed;
        }

        public bool IsPlaying() {
            return !killed && playing && !completed;
        }

        public void Pause() {
            if (!killed) playing = false;
        }

        // Back to the start values and playing again; a killed tween stays dead.
        public void Restart(bool includeDelay = true) {
            if (killed) return;
            Rewind();
            playing = true;
        }

        // Duration of all loops (one loop when the loops are infinite).
        internal float FullDuration {
            get { return loops > 1 ? duration * loops : duration; }
        }

        internal bool TargetGone {
            get {
                UnityEngine.Object o = target as UnityEngine.Object;
                return target != null && o == null;
            }
        }

        internal float Eased(float t01) {
            if (curve != null) {
                // The curve's time runs from 0 to its last key, like DOTween's curve ease.
                float length = curve.keys.Length > 0 ? curve.keys[curve.keys.Length - 1].time : 1f;
                return curve.Evaluate(t01 * length);
            }
            return EaseFunctions.Evaluate(ease, t01);
        }

        internal void StartupOnce() {
            if (started) return;
            started = true;
            Startup();
        }

        // Captures the start values (on the first update, like DOTween).
        internal virtual void Startup() {
        }

        // Sets the target for a time within one loop (0..duration).
        internal abstract void Goto(float time);

        // Called when a Restart-type loop begins again.
        internal virtual void OnLoopRestart() {
        }

        internal virtual void Rewind() {
            position = 0f;
            completedLoops = 0;
            completed = false;
            if (started) Goto(0f);
        }

        // Advances a top-level tween by dt seconds.
        internal void Advance(float dt) {
            StartupOnce();
            position += dt;
            while (true) {
                if (position < duration) {
                    Goto(position);
                    return;
                }
                Goto(duration);
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops) {
                    Complete();
                    return;
                }
                if (duration <= 0f) {
                    position = 0f;
                    return;
                }
                position -= duration;
                OnLoopRestart();
            }
        }

        // Sets a nested tween for a time within its full duration.
        internal void GotoNested(float t) {
            StartupOnce();
            if (t >= FullDuration || duration <= 0f) {
                Goto(duration);
            } else {
                Goto(t % duration);
            }
        }

        internal void Complete() {
            completed = true;
            playing = false;
            if (onComplete != null) onComplete();
            if (completed && !nested) killed = true;
        }
    }

    public class Tweener : Tween {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply) {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() {
            if (startup != null) startup();
        }

        internal override void Goto(float time) {
            float f = duration > 0f ? time / duration : 1f;
            if (f > 1f) f = 1f;
            apply(Eased(f));
        }
    }

    public class Sequence : Tween {
        class Item {
            public float start;
            public Tween tween;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();

        internal Sequence() {
            ease = Ease.Linear;
        }

        // Adds the tween at the end of the sequence; the sequence drives it from now on.
        public Sequence Append(Tween t) {
            if (t == null || t.nested) return this;
            DOTween.Detach(t);
            t.nested = true;
            items.Add(new Item { start = duration, tween = t });
            duration += t.FullDuration;
            return this;
        }

        internal override void Goto(float time) {
            for (int i = 0; i < items.Count; i++) {
                Item it = items[i];
                if (it.done) continue;
                float local = time - it.start;
                if (local < 0f) continue;
                if (it.tween.killed || it.tween.TargetGone) {
                    it.done = true;
                    continue;
                }
                float full = it.tween.FullDuration;
                if (local >= full) {
                    it.tween.GotoNested(full);
                    it.done = true;
                    it.tween.Complete();
                } else {
                    it.tween.GotoNested(local);
                }
            }
        }

        internal override void OnLoopRestart() {
            RewindItems();
        }

        internal override void Rewind() {
            position = 0f;
            completedLoops = 0;
            completed = false;
            RewindItems();
        }

        // Puts the nested tweens back to their start values, last first.
        void RewindItems() {
            for (int i = items.Count - 1; i >= 0; i--) {
                Item it = items[i];
                it.done = false;
                it.tween.completed = false;
                if (it.tween.started && !it.tween.TargetGone) it.tween.Goto(0f);
            }
        }
    }
}
