/*
 * Converts an AnimationCurve between an absolute form, with key times in seconds and values in a
 * stored range, and a relative form, with times and values scaled to 0..1. ToCoordinates rewrites
 * the curve in place. A relative conversion first records the keys' value range in _minValue and
 * _maxValue, and the absolute conversion and GetAnimationCurveInRelative later read that range
 * back, so the relative conversion has to happen first. UpdateCurve maps each key's time, value
 * and tangents for both directions.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class BuildingAnimationCurve
{
    public AnimationCurve curve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(1, 1) });
    [SerializeField] private float _minValue, _maxValue;

    public void ToCoordinates(float duration, bool toAbsoulte)
    {
        if (!toAbsoulte)
        {
            _minValue = curve.keys.Min(x => x.value);
            _maxValue = curve.keys.Max(x => x.value);
        }

        // Converting to absolute multiplies key times by duration, and converting to relative
        // divides them; with duration 2, a key at 1.0 seconds maps to 0.5.
        float timeMultiplier = toAbsoulte ? duration : 1f / duration;
        Func<float, float> evFunction;

        if (toAbsoulte)
        {
            evFunction = new Func<float, float>(x => Mathf.Lerp(_minValue, _maxValue, x));
        }
        else
        {
            evFunction = new Func<float, float>(x => Mathf.InverseLerp(_minValue, _maxValue, x));
        }
        curve = new AnimationCurve(UpdateCurve(curve, timeMultiplier, evFunction));
    }

    public AnimationCurve GetAnimationCurveInRelative(float duration)
    {
        float timeMultiplier = 1f / duration;
        Func<float, float> evFunction = new Func<float, float>(x => Mathf.InverseLerp(_minValue, _maxValue, x));
        return new AnimationCurve(UpdateCurve(curve, timeMultiplier, evFunction));
    }

    private Keyframe[] UpdateCurve(AnimationCurve curve, float timeMultiplier, Func<float, float> evFunction)
    {
        float endValue = curve.keys[curve.length - 1].value;
        var keys = curve.keys;
        float lowVal = keys.Min(x => x.value), highVal = keys.Max(x => x.value);
        // Tangents are slopes, so they scale by the value ratio divided by the time ratio. Values
        // 2..4 mapped to 0..1 give valueScale 0.5, and with duration 2 (timeMultiplier 0.5)
        // tangentScale is 1. A flat curve falls back to a value scale of 1.
        float valueScale = highVal > lowVal ? (evFunction(highVal) - evFunction(lowVal)) / (highVal - lowVal) : 1f;
        float tangentScale = valueScale / timeMultiplier;
        Keyframe[] newkeys = new Keyframe[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            float newVal = evFunction(keys[i].value);

            Keyframe k = new Keyframe(keys[i].time * timeMultiplier, newVal,
                                keys[i].inTangent * tangentScale, keys[i].outTangent * tangentScale);
            newkeys[i] = k;
        }
        return newkeys;
    }
}
