/*
 * Zooms from a fixed start value toward the target along an animation curve sampled by time since
 * construction, ignoring the current zoom; as with the curve movement, a durationMultiplier of 2
 * stretches curve time 1 to 2 seconds.
 */
using UnityEngine;

public class AnimCurveCameraZoom : ICameraZoom
{
    private float _startValue;
    private AnimationCurve _curve;
    private float _startTime;
    private float _scale;

    public AnimCurveCameraZoom(float startValue, AnimationCurve curve, float durationMultiplier = 1f)
    {
        _startValue = startValue;
        _curve = curve;
        _startTime = Time.time;
        _scale = 1f / durationMultiplier;
    }

    public float Zoom(float currentZoom, float targetZoom)
    {
        float factor =  _curve.Evaluate((Time.time - _startTime) * _scale);
        float zoom = Mathf.Lerp(_startValue, targetZoom, factor);
        return zoom;
    }
}
