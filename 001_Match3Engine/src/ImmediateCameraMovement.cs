/*
 * Camera movement that jumps straight to the target on each call, never asks for a new target, and
 * counts as moving until the controller reports the target reached.
 */
using UnityEngine;

public class ImmediateCameraMovement : ICameraMovement
{
    public Vector2 Move(Transform currentTransform, Vector2 targetPosition)
    {        
        return targetPosition;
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
