/*
 * Moves the camera toward a target, reports whether it is moving, and may return a new target as a
 * nullable vector.
 */
using UnityEngine;

public interface ICameraMovement
{
    Vector2 Move(Transform currentTransform, Vector2 targetPosition);
    bool IsMoving(CameraController cameraController);
    Vector2? ShouldUpdateTargetPosition(CameraController cameraController);
}
