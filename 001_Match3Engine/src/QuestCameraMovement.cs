/*
 * Curve-timed camera move from a fixed start position toward the given target, like the plain
 * curve movement, except that it also stays in the moving state while the controller is zooming.
 * During a zoom it asks the controller to switch the target to the stored end position, and
 * otherwise it leaves the target alone.
 */
using UnityEngine;

public class QuestCameraMovement : ICameraMovement
{
    private Vector2 _startPosition;
    private Vector2 _endPosition;
    private AnimationCurve _curve;
    private float _startTime;
    private float _scale;

    public QuestCameraMovement(Vector2 startPosition, Vector2 endPosition, AnimationCurve curve, float durationMultiplier = 1f)
    {
        _startPosition = startPosition;
        _endPosition = endPosition;
        _curve = curve;
        _startTime = Time.time;
        _scale = 1f / durationMultiplier;
    }

    public Vector2 Move(Transform currentTransform, Vector2 targetPosition)
    {
        float factor =  _curve.Evaluate((Time.time - _startTime) * _scale);
        Vector2 pos = Vector2.Lerp(_startPosition, targetPosition, factor);
        return pos;
    }

    public virtual bool IsMoving(CameraController cameraController)
    {
        return cameraController.IsZooming || !cameraController.IsTargetPositionAchieved();
    }

    public Vector2? ShouldUpdateTargetPosition(CameraController cameraController)
    {
        if (cameraController.IsZooming)
        {
            return _endPosition;
        }
        
        return null;
    }
}
