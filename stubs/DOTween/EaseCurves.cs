// Stand-in for DOTween's easing: maps a tween's linear progress (0 to 1) through the chosen ease, with
// the usual sine, power, exponential, circular, elastic, back and bounce curves.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        /// <summary>
        /// The back overshoot is fixed here at 1.70158, DOTween's default, while DOTween lets each
        /// tween set its own overshoot, as it also does the elastic amplitude and period.
        /// </summary>
        private const float Back = 1.70158f;
        private const float Pi = (float)Math.PI;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Pi / 2f);
                case Ease.OutSine: return (float)Math.Sin(t * Pi / 2f);
                case Ease.InOutSine: return -((float)Math.Cos(Pi * t) - 1f) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f
                        : ((float)Math.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
                case Ease.InElastic: return 1f - OutElastic(1f - t);
                case Ease.OutElastic: return OutElastic(t);
                case Ease.InOutElastic: return t < 0.5f ? (1f - OutElastic(1f - 2f * t)) / 2f : (1f + OutElastic(2f * t - 1f)) / 2f;
                case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack: return 1f - InBack(1f - t);
                case Ease.InOutBack: return t < 0.5f ? InBack(2f * t) / 2f : 1f - InBack(2f - 2f * t) / 2f;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                // Unset and INTERNAL_Custom both fall here to OutQuad, DOTween's default ease, so
                // a custom curve is never read by this method.
                default: return Out(t, 2);
            }
        }

        private static float In(float t, int power) { return (float)Math.Pow(t, power); }

        private static float Out(float t, int power) { return 1f - (float)Math.Pow(1f - t, power); }

        private static float InOut(float t, int power)
        {
            return t < 0.5f ? (float)Math.Pow(2f * t, power) / 2f : 1f - (float)Math.Pow(2f - 2f * t, power) / 2f;
        }

        private static float InBack(float t) { return t * t * ((Back + 1f) * t - Back); }

        private static float OutElastic(float t)
        {
            if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
            return (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t * 10f - 0.75f) * (2f * Pi / 3f)) + 1f;
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }
}
