/*
 * Turns a movement vector into a facing rotation, choosing the mode from the scene settings on
 * each call. In both modes the transform's current local rotation is kept when the usable part of
 * the vector is near zero, so stopping never snaps the facing.
 */
using UnityEngine;

public class ForwardMovementDirection : ICharacterMovementDirection
{
    public ForwardMovementDirection()
    {
    }

    public Quaternion GetLookRotation(Transform t, Vector3 v3)
    {
        var sceneSettings = ResourceManager.GetSceneSettings();
        
        if (sceneSettings.oldSystem)
        {
            // Dropping y keeps the rotation upright, so a purely vertical vector keeps the current
            // facing.
            v3.y = 0;
            var lookRotation = t.localRotation;
            if (v3.sqrMagnitude > Mathf.Epsilon)
                lookRotation = Quaternion.LookRotation(v3);

            return lookRotation;
        }        
        else
        {
        var v3Projected = Vector3.ProjectOnPlane(v3, sceneSettings.cameraPlaneNormal);
        var plane = new Plane(Vector3.zero, v3Projected, sceneSettings.cameraPlaneNormal);
        var normal = plane.normal;
        // This cross product is perpendicular to the character plane normal, so the new direction
        // always lies in that plane.
        var newDirection = Vector3.Cross(normal, sceneSettings.characterPlaneNormal);
        var lookRotation = t.localRotation;
        if (v3Projected.sqrMagnitude > Mathf.Epsilon)
        {
            var angle = Vector3.SignedAngle(
                sceneSettings.characterLookVector, 
                newDirection, 
                sceneSettings.characterPlaneNormal
            );                
            // The angle is measured around the character plane normal but is applied only as a yaw
            // about y.
            lookRotation = Quaternion.Euler(0, angle, 0);
        }

        return lookRotation;
        }
    }
}
