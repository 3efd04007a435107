/*
 * GoToAction variant that starts the move with an extra slow-down speed. It ignores the
 * transitional waypoints.
 */
using UnityEngine;


namespace Assets.Scripts.Actions 
{
	public class GoToSlowDownAction : GoToAction
	{
		public float slowDownSpeed;

		protected override void MoveToTarget(CharacterSystem.BaseCharacter character)
        {
			_characterMoveController.BackwardMovingOn = moveBackwards;
			_characterMoveController.MoveToTarget(target, speed, slowDownSpeed, directionToLookAfter);
		}
	}
}
