// Stand-in for DOTween's DG.Tweening.ShortcutExtensions on Transform, RectTransform, SpriteRenderer and Component.
using System;
using UnityEngine;

namespace DG.Tweening {
    public static class ShortcutExtensions {
        /// <summary>
        /// The fixed seed makes every run shake the same way, unlike DOTween, which draws its shake
        /// offsets from UnityEngine.Random.
        /// </summary>
        static readonly System.Random shakeRandom = new System.Random(12345);

        internal static float Lerp(float a, float b, float t, bool snapping = false) {
            float v = a + (b - a) * t;
            return snapping ? (float)Math.Round(v) : v;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t, bool snapping = false) {
            return new Vector3(Lerp(a.x, b.x, t, snapping), Lerp(a.y, b.y, t, snapping), Lerp(a.z, b.z, t, snapping));
        }

        static Vector3 Snap(Vector3 v) {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }

        internal static Color Lerp(Color a, Color b, float t) {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.localScale,
                e => target.localScale = Lerp(from, endValue, e));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.position,
                e => target.position = Lerp(from, endValue, e, snapping));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.position.x, e => {
                Vector3 p = target.position;
                p.x = Lerp(from, endValue, e, snapping);
                target.position = p;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.position.y, e => {
                Vector3 p = target.position;
                p.y = Lerp(from, endValue, e, snapping);
                target.position = p;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.localPosition,
                e => target.localPosition = Lerp(from, endValue, e, snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.localPosition.x, e => {
                Vector3 p = target.localPosition;
                p.x = Lerp(from, endValue, e, snapping);
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.localPosition.y, e => {
                Vector3 p = target.localPosition;
                p.y = Lerp(from, endValue, e, snapping);
                target.localPosition = p;
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.anchoredPosition.x, e => {
                Vector2 p = target.anchoredPosition;
                p.x = Lerp(from, endValue, e, snapping);
                target.anchoredPosition = p;
            });
        }

        // LocalAxisAdd turns by endValue (degrees, may exceed 360) around the local axes;
        // Fast goes to the endValue euler angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            Quaternion fromRot = Quaternion.identity;
            Vector3 fromEuler = Vector3.zero;
            return DOTween.To(target, duration, () => {
                fromRot = target.localRotation;
                fromEuler = target.localEulerAngles;
            }, e => {
                if (mode == RotateMode.LocalAxisAdd) {
                    target.localRotation = fromRot * Quaternion.Euler(endValue.x * e, endValue.y * e, endValue.z * e);
                } else {
                    // Fast lerps each euler angle straight from the start angles, which Unity
                    // reports in 0..360. So going from 350 to 10 degrees turns 340 degrees back
                    // through 180, while DOTween's Fast mode takes the shortest way.
                    target.localEulerAngles = Lerp(fromEuler, endValue, e);
                }
            });
        }

        // Jumps numJumps times (each arc jumpPower high) while moving to endValue in world space.
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) {
            Vector3 from = Vector3.zero;
            int jumps = Math.Max(1, numJumps);
            return DOTween.To(target, duration, () => from = target.position, e => {
                Vector3 p = Lerp(from, endValue, e);
                float f = e * jumps;
                f -= (float)Math.Floor(f);
                if (e >= 1f) f = 0f;
                p.y += jumpPower * 4f * f * (1f - f);
                target.position = snapping ? Snap(p) : p;
            });
        }

        // Shakes the local position around where it started (vibrato shakes per second, shrinking
        // to nothing when fadeOut) and ends back there.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true) {
            Vector3 from = Vector3.zero;
            Vector3[] points = null;
            Tweener t = DOTween.To(target, duration, () => {
                from = target.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                points = new Vector3[n + 1];
                double angle = shakeRandom.NextDouble() * 360.0;
                for (int i = 1; i < n; i++) {
                    float power = fadeOut ? strength * (1f - (float)i / n) : strength;
                    angle += 180.0 + (shakeRandom.NextDouble() * 2.0 - 1.0) * randomness;
                    double rad = angle * Math.PI / 180.0;
                    points[i] = new Vector3((float)(Math.Cos(rad) * power), (float)(Math.Sin(rad) * power), 0f);
                }
                points[0] = Vector3.zero;
                points[n] = Vector3.zero;
            }, e => {
                int n = points.Length - 1;
                float k = Math.Max(0f, Math.Min(1f, e)) * n;
                int i = Math.Min(n - 1, (int)k);
                Vector3 offset = Lerp(points[i], points[i + 1], k - i);
                Vector3 pos = from + offset;
                target.localPosition = snapping ? Snap(pos) : pos;
            });
            t.ease = Ease.Linear;
            return t;
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) {
            Color from = Color.white;
            return DOTween.To(target, duration, () => from = target.color,
                e => target.color = Lerp(from, endValue, e));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.color.a, e => {
                Color c = target.color;
                c.a = Lerp(from, endValue, e);
                target.color = c;
            });
        }

        // Kills the running tweens started on this target (complete: jump them to their end first).
        public static int DOKill(this Component target, bool complete = false) {
            return DOTween.KillTarget(target, complete);
        }
    }
}
