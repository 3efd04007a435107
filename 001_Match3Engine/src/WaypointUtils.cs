/*
 * Measures the distance between two points after dropping the part along the camera plane normal.
 */
using UnityEngine;

public static class WaypointUtils
{
    public static float GetWaypointDistance(Vector3 a, Vector3 b)
    {
        Vector3 v = b - a;
        return Vector3.ProjectOnPlane(v, CameraUtils.GetCameraPlaneNormal()).magnitude;
    }
}
