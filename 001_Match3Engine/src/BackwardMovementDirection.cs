/*
 * Turns a movement vector into a facing rotation for a character walking backward, working in the
 * camera and character planes taken from the scene settings.
 */
using UnityEngine;

public class BackwardMovementDirection : ICharacterMovementDirection
{
    public Quaternion GetLookRotation(Transform t, Vector3 v3)
    {
        var sceneSettings = ResourceManager.GetSceneSettings();
        var backwardPlaneVectors = Vector3.ProjectOnPlane(v3, sceneSettings.cameraPlaneNormal);
        var backwardVectorsPlane = new Plane(Vector3.zero, backwardPlaneVectors, sceneSettings.cameraPlaneNormal);
        var normal = backwardVectorsPlane.normal;
        Vector3 dir = Vector3.Cross(normal, sceneSettings.characterPlaneNormal);
        Quaternion rotation = t.localRotation;
        // A vector with almost no part across the camera plane normal gives no usable direction,
        // so the current local rotation is kept; otherwise the signed angle about the character
        // plane normal, less 180 degrees, becomes the yaw.
        if (backwardPlaneVectors.sqrMagnitude > Mathf.Epsilon)
        {
            float angle = Vector3.SignedAngle(sceneSettings.characterLookVector, dir, sceneSettings.characterPlaneNormal);
            rotation = Quaternion.Euler(0f, angle - 180f, 0f);
        }
        return rotation;
    }
}
