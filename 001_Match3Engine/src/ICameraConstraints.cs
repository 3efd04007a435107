/*
 * A camera constraint receives the controller in Init, refreshes in Update and clamps a target
 * position.
 */
using UnityEngine;

public interface ICameraConstraints
{
    void Init(CameraController cc);
    void Update();
    Vector2 ClampTargetPosition(Vector2 position);
}
