// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions (chained settings keep the tween's own type).
using UnityEngine;

namespace DG.Tweening {
    public static class TweenSettingsExtensions {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween {
            if (t != null) {
                t.ease = ease;
                t.curve = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween {
            if (t != null) t.curve = animCurve;
            return t;
        }

        // loops -1 means forever; each loop restarts from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween {
            if (t != null && !t.nested) t.loops = loops == 0 ? 1 : loops;
            return t;
        }
    }
}
