// Stand-in for DOTween's UI and TextMeshPro module: color and fade tweens of a UI Graphic (an Image, a
// TextMeshPro text, a skeleton graphic...), fades of a CanvasGroup, an Image's fill amount, and a
// TextMeshPro text written out over time. Each tween's target is the component.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        private static Tweener On(Component target, Tweener t)
        {
            t.target = target;
            return t;
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return On(target, DOTween.To(() => target.color, x => target.color = x, endValue, duration));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration));
        }

        public static Tweener DOText(this TMP_Text target, string endValue, float duration)
        {
            var t = On(target, DOTween.To(() => target.text, x => target.text = x, endValue, duration));
            t.ease = Ease.Linear;
            return t;
        }
    }

    public partial class DOTweenAnimation
    {
        partial void CreateGraphicTween(ref Tween t)
        {
            var graphic = GetComponent<Graphic>();
            var group = GetComponent<CanvasGroup>();
            if (animationType == AnimationType.Color && graphic != null) t = graphic.DOColor(endValueColor, duration);
            else if (animationType == AnimationType.Fade && group != null) t = group.DOFade(endValueFloat, duration);
            else if (animationType == AnimationType.Fade && graphic != null) t = graphic.DOFade(endValueFloat, duration);
        }
    }
}
