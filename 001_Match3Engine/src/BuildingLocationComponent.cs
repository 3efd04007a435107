/*
 * Skin component that tints every listed SpriteRenderer through the currentColor property. SetSkin
 * resets the tint to fromColor and starts a DOTween toward toColor after delayDuration, while
 * ForceSetSkin sets the tint at once. Every write to currentColor pushes the color to all
 * renderers through OnColorChange.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingLocationComponent : BuildingSkinComponent
{
    public Color fromColor = new Color(0.4f, 0.4f, 0.4f, 1f);
    public Color toColor = Color.white;
    private Color _currentColor;
    [Tooltip("Set the duration of animation")]
    public float duration = 1f;
    [Tooltip("Set the delay duration of animation")]
    public float delayDuration = 1f;
    public Ease ease = Ease.Linear;
    [CustomCurveProperty(easeParamName = nameof(ease))]
    public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    [SerializeField]
    private SpriteRenderer[] renderers;


    public SpriteRenderer[] Renderers
    {
        get
        {
            return renderers;
        }
    }
    /// <summary>
    /// Assigning this property repaints all renderers, which is how each tween step reaches the
    /// sprites.
    /// </summary>
    protected Color currentColor
    {
        get
        {
            return _currentColor;
        }

        set
        {
            _currentColor = value;
            OnColorChange();
        }
    }

    public override void SetSkin(bool value)
    {
        base.SetSkin(value);

        if (value)
        {
            currentColor = fromColor;
        }
        else
        {
            currentColor = fromColor;
        }

        OnColorChange();
        // The tween reads and writes through currentColor, so every tween update repaints the
        // renderers; the animation starts after delayDuration and runs for duration seconds.
        var t = DOTween.To(() => currentColor, x => currentColor = x, toColor, duration)
                        .SetEase(ease, easeCurve)
                        .SetDelay(delayDuration);

        t.Play();
        gameObject.SetActive(value);
    }

    public override void ForceSetSkin(bool value)
    {
        base.ForceSetSkin(value);

        if (value)
        {
            currentColor = fromColor;
        }
        else
        {
            currentColor = toColor;
        }

        OnColorChange();
        gameObject.SetActive(value);
    }

    private void OnColorChange()
    {
        // Null entries in the serialized renderers array are skipped rather than written to.
        for (int i = 0, len = Renderers.Length; i < len; i++)
        {
            if (Renderers[i] != null)
            {
                Renderers[i].color = currentColor;
            }
        }
    }
}
