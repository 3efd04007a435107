// Stand-in for DOTween's module of engine components: color and fade tweens of a SpriteRenderer, the
// volume fade of an AudioSource, and an ease that follows an AnimationCurve (linear for a curve of
// fewer than two keys, as a blank placeholder curve is).
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleEngine
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var t = DOTween.To(() => target.color, x => target.color = x, endValue, duration);
            t.target = target;
            return t;
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
            t.target = target;
            return t;
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.volume, x => target.volume = x, Mathf.Clamp01(endValue), duration);
            t.target = target;
            return t;
        }
    }

    public static partial class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (animCurve == null || animCurve.length < 2) return t.SetEase(Ease.Linear);
            t.ease = Ease.INTERNAL_Custom;
            t.customEase = animCurve.Evaluate;
            return t;
        }
    }

    public partial class DOTweenAnimation
    {
        partial void CreateRendererTween(ref Tween t)
        {
            var sprite = GetComponent<SpriteRenderer>();
            if (sprite == null) return;
            t = animationType == AnimationType.Color ? sprite.DOColor(endValueColor, duration) : sprite.DOFade(endValueFloat, duration);
        }
    }
}
