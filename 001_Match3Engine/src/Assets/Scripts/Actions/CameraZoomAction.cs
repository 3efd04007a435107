using UnityEngine;

namespace Assets.Scripts.Actions
{
	/// <summary>
	/// Quest action that zooms the main camera to a value, finishing at once when immediate and
	/// otherwise once zooming stops.
	/// </summary>
	public class CameraZoomAction : ScActionBase
	{
		public float zoomValue;

		public bool immediately;

		public bool ignoreConstraints;
		
		CameraController _cameraController;

		public override void Start()
		{
			base.Start();
			_cameraController = GameController.Instance.GetMainCamera();				

			if (immediately)
			{
				_cameraController.ZoomCameraByQuest(zoomValue, true, ignoreConstraints);
				Finish();
			}
			else
			{
				_cameraController.ZoomCameraByQuest(zoomValue, false, ignoreConstraints);
			}
		}

		public override void Finish()
		{
			base.Finish();
		}
	
		public override void Update()
		{
			// An inactive camera object also ends the action, without waiting for IsZooming.
			if (!_cameraController.gameObject.activeSelf || !_cameraController.IsZooming)
			{
				Finish();
			}
		}
	}
}
