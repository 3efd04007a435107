/*
 * Shows the skin at full alpha at once, or hides it by fading every listed sprite to transparent
 * with DOTween. When hiding, the object is deactivated only after the first fade completes,
 * through OnComplete reading _value.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingSkinFadeComponent : BuildingSkinComponent
{
    public GameObject[] renderers;
    private bool _value;
    public float duration = 0.5f;
    public Ease ease = Ease.Linear;
    [CustomCurveProperty(easeParamName = nameof(ease))]
    public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    public override void ForceSetSkin(bool value)
    {
        // _value is the active state that OnComplete later applies to the object.
        _value = value;
        if (value)
        {
            RestoreAlpha();
        }
        base.ForceSetSkin(value);
    }

    public override void SetSkin(bool value)
    {
        _value = value;
        if (value)
        {
            RestoreAlpha();
            OnComplete();
        }
        else
        {
            // The target color is white with zero alpha, so the fade also shifts RGB toward white.
            var color = new Color(1, 1, 1, 0);
            for (int i = 0; i < renderers.Length; i++)
            {
                var render = renderers[i].GetComponent<SpriteRenderer>();
                var tween = DOTween.To(() => render.color, x => render.color = x, color, duration)
                .SetEase(ease, easeCurve).SetTarget(render);
                // Only the first tween reports completion; all the fades share one duration and
                // ease and start on the same call, so they finish together.
                if (i == 0)
                {
                    tween.OnComplete(OnComplete);
                }
                tween.Play();
            }
        }
    }

    public override void OnComplete()
    {
        gameObject.SetActive(_value);
    }

    private void RestoreAlpha()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            var render = renderers[i].GetComponent<SpriteRenderer>();
            // Killing the tweens that target this renderer stops a running fade-out from lowering
            // the alpha again after it has been restored.
            DOTween.Kill(render);
            var c = render.color;
            c.a = 1;
            render.color = c;
        }
    }

    [ContextMenu("FindAllSpriteRenderers")]
    protected void FindAllSpriteRenderers()
    {

    }
}
