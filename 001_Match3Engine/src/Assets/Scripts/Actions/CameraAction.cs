/*
 * Quest action that freezes the main camera and moves it to follow a character, to a waypoint or
 * to a fixed target. It unfreezes the camera once the camera stops moving toward its target.
 */
using CharacterSystem;
using UnityEngine;

namespace Assets.Scripts.Actions
{	
	public class CameraAction : ScActionBase
	{
		public Vector2 Target;

		public string pointId;

		public string CharacterToFollow;

		/// <summary>
		/// DetachCamera skips any movement; Finish and queue interruption then reset the camera
		/// target at high priority.
		/// </summary>
		public bool DetachCamera;

		public float Time;

		public bool Immediately;
		
		CameraController _cameraController;

		public override void Start()
		{
			base.Start();
			_cameraController = GameController.Instance.GetMainCamera();			
			_cameraController.IsFreezed = true;
			
			if (!DetachCamera)
			{
				if (!string.IsNullOrEmpty(CharacterToFollow))
				{
					var character = GameController.Instance.Characters.GetCharacterByName(CharacterToFollow);
					// Following starts only if the character is found; otherwise no move is
					// issued.
					if (character)
					{						
						_cameraController.SetTargetTransformByQuest(character.CameraPoint, _cameraController.CutsceneLerpValue, 
							Time, CameraController.CommandPriority.Default);
					}
				}
				else
				{
					Vector2 target = Target;
					// A waypoint id that resolves overrides the Target field.
					if (!string.IsNullOrEmpty(pointId))
					{
						var point = GameController.Instance.WayPoints.WaypointSystem.GetPointById(pointId);
						if (point != null)
						{
							target = point.Position;
						}
					}

					if(Immediately)
					{
						// Scenes flagged oldSystem map the 2D target onto the XZ plane, so (3, 5)
						// becomes (3, 0, 5); other scenes use (3, 5, 0).
						_cameraController.MoveCameraByTargetPositionImmediately(
							ResourceManager.GetSceneSettings().oldSystem ? new Vector3(target.x, 0, target.y) : new Vector3(target.x, target.y), 
							CameraController.CommandPriority.Default);
					}
					else
					{
						var camPoint = ResourceManager.GetSceneSettings().oldSystem ? new Vector3(target.x, 0, target.y) : new Vector3(target.x, target.y);
						_cameraController.MoveCameraByQuestTargetPosition(camPoint, Time, CameraController.CommandPriority.Default);
					}
				}
			}
		}

		public override void Finish()
		{
			base.Finish();
			if (DetachCamera)
			{			
					_cameraController.ResetTargetTransform(CameraController.CommandPriority.High);
			}			
			_cameraController.IsFreezed = false;
		}

		public override void ForceFinish()
		{
			base.ForceFinish();	
			
			if(_cameraController)
			{
				// The controller may be unassigned here, so it is checked before unfreezing.
				_cameraController.IsFreezed = false;	
			}
		}

		public override void OnInterruptQueue()
		{
			base.OnInterruptQueue();
			if (DetachCamera)
			{
				GameController.Instance.GetMainCamera().ResetTargetTransform(CameraController.CommandPriority.High);
			}
		}
	
		public override void Update()
		{
			// Completion follows the controller's IsMovingToTarget flag; once it is false, Finish
			// unfreezes the camera.
			if (!_cameraController.IsMovingToTarget)
			{
				Finish();
			}
		}
	}
}
