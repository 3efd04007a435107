/*
 * Eases speed between two values as a transform nears a point, using distance with its
 * camera-plane-normal component removed. The distance at construction is the full scale of the
 * ease.
 */
using UnityEngine;

public class SlowDownCharacterMovement : ICharacterMovement
{
    private float _startSpeed;
    private float _endSpeed;
    private Transform _transform;
    private Vector3 _endPosition;
    private float _totalDistance;

    public SlowDownCharacterMovement(float startSpeed, float endSpeed, Transform transform, Vector3 endPosition)
    {
        _startSpeed = startSpeed;
        _endSpeed = endSpeed;
        _transform = transform;
        _endPosition = endPosition;
        _totalDistance = Vector3.ProjectOnPlane(_endPosition - _transform.position,
            ResourceManager.GetSceneSettings().cameraPlaneNormal).magnitude;
    }

    public float GetCurrentSpeed()
    {
        if (_transform == null)
        {
            return _startSpeed;
        }

        var distance = Vector3.ProjectOnPlane(_endPosition - _transform.position,
            ResourceManager.GetSceneSettings().cameraPlaneNormal).magnitude;
        // t is 1 at the starting distance and 0 at the point, and it is clamped outside that
        // range.
        var t = Mathf.InverseLerp(0, _totalDistance, distance);

        if (_endSpeed > _startSpeed)
        {
            // Speeding up happens early: at halfway, t2 is about 0.06, so the speed has covered
            // about 94% of the change.
            var t2 = Mathf.Pow(t, 4);
            var lerpedSpeed = Mathf.Lerp(_startSpeed, _endSpeed, 1 - t2);
            return lerpedSpeed;
        }
        else
        {
            var invT = 1 - t;
            // Slowing down happens late: at halfway, t2 is about 0.94, so the speed stays near the
            // start speed.
            var t2 = 1 - Mathf.Pow(invT, 4);
            var lerpedSpeed = Mathf.Lerp(_endSpeed, _startSpeed, t2);
            return lerpedSpeed;
        }
    }
}
