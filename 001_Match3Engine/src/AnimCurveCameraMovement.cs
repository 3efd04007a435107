/*
 * Moves a camera from a fixed start position toward whatever target it is given, taking the lerp
 * factor from an animation curve sampled by the time elapsed since construction. It never requests
 * a new target and reports moving until the controller says the target is reached.
 */
using UnityEngine;

public class AnimCurveCameraMovement : ICameraMovement
{
    private Vector2 _startPosition;
    private AnimationCurve _curve;
    private float _startTime;
    private float _scale;

    public AnimCurveCameraMovement(Vector2 startPosition, AnimationCurve curve, float durationMultiplier = 1f)
    {
        _startPosition = startPosition;
        _curve = curve;
        _startTime = Time.time;
        // A multiplier of 2 gives a scale of 0.5, so curve time 1 is reached after 2 seconds.
        _scale = 1f / durationMultiplier;
    }

    virtual public Vector2 Move(Transform currentTransform, Vector2 targetPosition)
    {
        float factor = _curve.Evaluate((Time.time - _startTime) * _scale);
        Vector2 pos = Vector2.Lerp(_startPosition, targetPosition, factor);
        return pos;
    }

    public bool IsMoving(CameraController cameraController)
    {
        return !cameraController.IsTargetPositionAchieved();
    }

    public Vector2? ShouldUpdateTargetPosition(CameraController cameraController)
    {
        return null;
    }

    /// <summary>
    /// True once scaled elapsed time passes 1, which subclasses use to tell when the curve has
    /// finished.
    /// </summary>
    protected bool IsCurveEnded()
    {
        return (Time.time - _startTime) * _scale > 1f;
    }
}
