// Stand-in for DOTween's DG.Tweening.DOTweenModuleUI shortcuts on UnityEngine.UI.Image.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public static class UIShortcutExtensions {
        public static Tweener DOColor(this Image target, Color endValue, float duration) {
            Color from = Color.white;
            return DOTween.To(target, duration, () => from = target.color,
                e => target.color = ShortcutExtensions.Lerp(from, endValue, e));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration) {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.color.a, e => {
                Color c = target.color;
                c.a = ShortcutExtensions.Lerp(from, endValue, e);
                target.color = c;
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) {
            float from = 0f;
            if (endValue > 1f) endValue = 1f;
            else if (endValue < 0f) endValue = 0f;
            return DOTween.To(target, duration, () => from = target.fillAmount,
                e => target.fillAmount = ShortcutExtensions.Lerp(from, endValue, e));
        }
    }
}
