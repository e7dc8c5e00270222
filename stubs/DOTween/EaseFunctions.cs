// Stand-in for DOTween's ease equations (DG.Tweening.Ease), written from the standard formulas.
using System;

namespace DG.Tweening {
    internal static class EaseFunctions {
        /// <summary>
        /// This overshoot is fixed for InBack and InOutBack, and the stub has no way to change it,
        /// unlike DOTween, whose SetEase can also take an overshoot argument.
        /// </summary>
        const float Overshoot = 1.70158f;

        // t is the elapsed fraction 0..1; the result is the eased fraction.
        public static float Evaluate(Ease ease, float t) {
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.OutQuart: {
                    float u = 1f - t;
                    return 1f - u * u * u * u;
                }
                case Ease.InCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.OutCirc: return (float)Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.InOutCirc:
                    if (t < 0.5f)
                        return (1f - (float)Math.Sqrt(Math.Max(0f, 1f - 4f * t * t))) / 2f;
                    return ((float)Math.Sqrt(Math.Max(0f, 1f - (2f * t - 2f) * (2f * t - 2f))) + 1f) / 2f;
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.InOutBack: {
                    float s = Overshoot * 1.525f;
                    if (t < 0.5f) {
                        float a = 2f * t;
                        return a * a * ((s + 1f) * a - s) / 2f;
                    }
                    float b = 2f * t - 2f;
                    return (b * b * ((s + 1f) * b + s) + 2f) / 2f;
                }
                default: return t;
            }
        }
    }
}
