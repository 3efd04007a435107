/*
 * Waits while the camera moves to its target.
 */
using UnityEngine;

/// <summary>
/// Unity polls this each frame; a coroutine waiting on it stays paused while the controller still
/// has a movement strategy set.
/// </summary>
public class CameraIsMovingToTargetYieldInstruction : CustomYieldInstruction
{
	private readonly CameraController _cameraController;

	public CameraIsMovingToTargetYieldInstruction(CameraController cameraController)
	{
		_cameraController = cameraController;
	}

	public override bool keepWaiting
	{
		// A null or destroyed controller ends the wait at once.
		get { return _cameraController != null && _cameraController.IsMovingToTarget; }
	}
}
