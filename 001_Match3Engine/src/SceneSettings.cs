/*
 * Camera and character geometry of the garden scene. oldSystem marks the old layout, where the
 * ground lies in the x-z plane; otherwise positions lie in the x-y plane. Character movement is
 * projected on the camera plane and turned in the character plane, measured from the character's
 * look vector. defaultCameraZoom is the zoom the camera returns to after a preview.
 */
using UnityEngine;

public class SceneSettings : ScriptableObject
{
    public bool oldSystem;
    public Vector3 cameraPlaneNormal;
    public Vector3 characterPlaneNormal;
    public Vector3 characterLookVector;
    public float defaultCameraZoom;
}
