/*
 * Base for per-axis tween assets. It holds the shared delay, duration and ease, one
 * BuildingAnimationCurve for each axis, and an optional table of Vector3 samples. Evaluate returns
 * one eased fraction per axis for a subclass's GetAction.
 */
using DG.Tweening;
using UnityEngine;

public abstract class TweenTripleScriptableAnimation : ScriptableAnimation
{
    [SerializeField] protected float _delay;
    [SerializeField] protected float _duration;
    [SerializeField] protected Ease _ease;
    [BuildingAnimationCurve(label = "X Axis", color = CurveColor.Red), SerializeField]
    protected BuildingAnimationCurve _easeCurveX;
    [BuildingAnimationCurve(label = "Y Axis", color = CurveColor.Yellow), SerializeField]
    protected BuildingAnimationCurve _easeCurveY;
    [BuildingAnimationCurve(label = "Z Axis", color = CurveColor.Green), SerializeField]
    protected BuildingAnimationCurve _easeCurveZ;
    /// <summary>
    /// The _values table is read only when it has exactly _approxPoints + 1 entries.
    /// </summary>
    [SerializeField] private int _approxPoints;
    [HideInInspector, SerializeField] private float _step;
    [HideInInspector, SerializeField] private Vector3[] _values;

    protected abstract void GetAction(ISpecialTweenTarget target, float t);

    public override float CalculateDuration()
    {
        return _delay + _duration;
    }

    protected Vector3 Evaluate(float t)
    {
        if (_approxPoints > 0 && _approxPoints == _values.Length - 1)
        {
            // Example: with _approxPoints 4, t 0.6 rounds to 2.4 and so reads _values[2]. The
            // clamp keeps t outside 0..1 within the table.
            int index = Mathf.RoundToInt((float)(t * _approxPoints));
            index = Mathf.Clamp(index, 0, _approxPoints);
            return _values[index];
        }
        else
        {
            // Each component comes from its own curve, evaluated as stored at time t.
            return new Vector3(_easeCurveX.curve.Evaluate(t), _easeCurveY.curve.Evaluate(t), _easeCurveZ.curve.Evaluate(t));
        }
    }
}
