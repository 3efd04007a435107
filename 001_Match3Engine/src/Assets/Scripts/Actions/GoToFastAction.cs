/*
 * Quest action that moves a named character to a target with ChangeSpeed(true) applied for the
 * length of the move. GetAction turns pointId into target. Start switches the speed on before
 * requesting the move. Finish stops the character and then calls ChangeSpeed with its default
 * argument. Update finishes once the controller reports it is not moving.
 */
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class GoToFastAction : ScActionBase
    {
        public string characterName = "Alice";
        public int directionToLookAfter;

        public string pointId;
        public Vector3 target;
        public float speed = 2f;
        public bool moveBackwards = false;

        private MovementController _characterMoveController;

        public override ScActionBase GetAction(Quest ParentQuest)
        {
            base.Start();
            if (!string.IsNullOrEmpty(pointId))
            {
                var point = GameController.Instance.WayPoints.WaypointSystem.GetPointById(pointId);
                if (point != null)
                {
                    target = point.Position;
                }
            }
            this.ParentQuest = ParentQuest;
            return this;
        }

        public override void Start()
        {
            base.Start();

            // Unlike GoToAction, there is no check for the character already being in place. The
            // move is always requested, and completion relies on Update.
            var character = GameController.Instance.Characters.GetCharacterByName(characterName);
            if (character == null)
            {
                Finish();
                return;
            }

            _characterMoveController = character.MovementController;

            // With no movement controller nothing moves, and the next Update finishes the action.
            if (_characterMoveController != null)
            {
                _characterMoveController.ChangeSpeed(true);
                _characterMoveController.BackwardMovingOn = moveBackwards;
                _characterMoveController.MoveToTarget(target, speed, directionToLookAfter);
            }
        }

        public override void Finish()
        {
            if (_characterMoveController != null)
            {
                _characterMoveController.Stop();
                _characterMoveController.ChangeSpeed();
            }
            base.Finish();
        }

        public override void Update()
        {
            if (_characterMoveController == null || !_characterMoveController.IsMoving)
            {
                Finish();
            }
        }
    }
}
