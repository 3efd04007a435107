/*
 * Camera movement that covers a share of the remaining distance on each call, equal to _lerpValue
 * times the frame time; for example, 3 at 60 fps moves 5% of the gap per frame, so the camera
 * approaches ever more slowly.
 */
using UnityEngine;

public class LerpCameraMovement : ICameraMovement 
{
    private float _lerpValue;

    public LerpCameraMovement(float lerpValue)
    {
        _lerpValue = lerpValue;
    }

    public Vector2 Move(Transform currentTransform, Vector2 targetPosition)
    {    
        return Vector2.Lerp(currentTransform.position, targetPosition, _lerpValue * Time.deltaTime);
    }

    public bool IsMoving(CameraController cameraController)
    {
        return !cameraController.IsTargetPositionAchieved();
    }

    public Vector2? ShouldUpdateTargetPosition(CameraController cameraController)
    {
        return null;
    }
}
