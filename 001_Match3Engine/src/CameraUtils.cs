/*
 * Camera helpers for the town's paths: the normal of the plane the main camera looks onto (its
 * forward direction), so that distances along the ground ignore depth.
 */
using UnityEngine;

public static class CameraUtils
{
	public static Vector3 GetCameraPlaneNormal()
	{
		Camera camera = Camera.main;
		return camera != null ? camera.transform.forward : Vector3.forward;
	}
}
