/*
 * GoToAndDeleteAction variant that requests the move with a slow-down speed. Its final argument is
 * always 1, where GoToSlowDownAction passes directionToLookAfter.
 */
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class GoToSlowDownAndDeleteAction : GoToAndDeleteAction
    {
	    public float slowDownSpeed;

	    protected override void MoveToTarget(CharacterSystem.BaseCharacter character)
	    {
		    _characterMoveController.BackwardMovingOn = moveBackwards;
		    _characterMoveController.MoveToTarget(target, speed, slowDownSpeed, 1);
	    }
    }
}
