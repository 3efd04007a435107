/*
 * Base for single-curve tween assets. CreateAnimation takes the tween from the subclass, applies
 * the scaled delay and the ease, pauses it, and wraps it in a BuildingTweener. Evaluate supplies
 * the eased progress for a subclass's GetAction, either from a sample table or from _easeCurve.
 */
using DG.Tweening;
using UnityEngine;

public abstract class TweenScriptableAnimation : ScriptableAnimation
{
    [SerializeField] private float _delay;
    [SerializeField] protected float _duration;
    [SerializeField] private Ease _ease;
    /// <summary>
    /// The sample table in _values is used only when it holds exactly _approxPoints + 1 entries.
    /// </summary>
    [SerializeField] private int _approxPoints;
    [HideInInspector, SerializeField] private float _step;
    [HideInInspector, SerializeField] private float[] _values;
    [SerializeField] private AnimationCurve _easeCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(1, 1) });

    protected abstract Tween CreateTween(CachedGameObject cgo, float durationMultiplier = 1);
    protected abstract void GetAction(ISpecialTweenTarget target, float t);

    public override IBuildingAnimation CreateAnimation(CachedGameObject cgo, ScriptableAnimationParams animParams, float durationMultiplier = 1)
    {

        var tween = CreateTween(cgo, durationMultiplier);
        tween.SetDelay(_delay * durationMultiplier);
        tween.SetEase(_ease, _easeCurve);
        tween.Pause();
        return new BuildingTweener(tween);
    }

    /// <summary>
    /// This is unscaled; CreateAnimation applies durationMultiplier to the delay only.
    /// </summary>
    public override float CalculateDuration()
    {
        return _delay + _duration;
    }

    protected float Evaluate(float t)
    {
        if (_approxPoints > 0 && _approxPoints == _values.Length - 1)
        {
            // t is rounded to the nearest sample and clamped. Example: with _approxPoints 10, t
            // 0.34 reads _values[3], and any t above 1 reads the last entry.
            int index = Mathf.RoundToInt((float)(t * _approxPoints));
            index = Mathf.Clamp(index, 0, _approxPoints);
            return _values[index];
        }
        else
        {
            // When there is no table, or its size does not match, the curve is evaluated directly
            // at t.
            return _easeCurve.Evaluate(t);
        }
    }
}
