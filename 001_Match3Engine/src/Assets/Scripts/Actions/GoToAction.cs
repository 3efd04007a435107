/*
 * Quest action that walks a named character to a target and completes when the movement stops.
 * GetAction prepares the action when the quest builds it, turning pointId into a waypoint
 * position. Start looks up the character and either starts pathfinding or, if the character is
 * already in place, finishes at once. Update finishes as soon as the movement controller reports
 * it is no longer moving. Finish stops the movement and plays an optional idle or trigger
 * animation afterwards. Subclasses override MoveToTarget to change how the motion is started.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class GoToAction : ScActionBase
    {
        public string characterName = "Alice";
        /// <summary>
        /// Facing handed to the movement controller together with the move request.
        /// </summary>
        public int directionToLookAfter;

        public string pointId;
        /// <summary>
        /// Destination of the walk. When pointId resolves to a waypoint, its position replaces this
        /// value; otherwise the serialized value stays.
        /// </summary>
        public Vector3 target;
        public float speed = 2f;
        public bool moveBackwards = false;
        public string postIdleName;
        public string postAnimationName;
        public int postDirectionToLook;

        [SerializeField]
        private string[] _transitionalPoints;

        protected MovementController _characterMoveController;

        /// <summary>
        /// Calls base.Start, resolves the target and binds the parent quest. It returns this same
        /// instance, not a copy.
        /// </summary>
        public override ScActionBase GetAction(Quest ParentQuest)
        {
            base.Start();
            UpdateTargetPosition();
            this.ParentQuest = ParentQuest;
            return this;
        }

        public override void Start()
        {
            base.Start();

            var character = GameController.Instance.Characters.GetCharacterByName(characterName);
            if (character == null)
            {
                Finish();
                return;
            }

            _characterMoveController = character.MovementController;

            // A character already at the target finishes without moving, so the post action still
            // runs through Finish.
            if (!_characterMoveController.InPosition(target))
            {
                MoveToTarget(character);
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// On a queue interrupt the post action still plays. Movement is not stopped here, and the
        /// base Finish is called directly, so this class's Finish is skipped.
        /// </summary>
        public override void OnInterruptQueue()
        {
            PlaySpecialPostAction();
            base.Finish();
        }
        
        public override void Finish()
        {
            if (_characterMoveController != null)
            {
                _characterMoveController.Stop();
            }
            PlaySpecialPostAction();
            base.Finish();
        }

        public void UpdateTargetPosition()
        {
            if (!string.IsNullOrEmpty(pointId))
            {
                var point = GameController.Instance.WayPoints.WaypointSystem.GetPointById(pointId);
                if (point != null)
                {
                    target = point.Position;
                }
            }
        }

        protected virtual void MoveToTarget(CharacterSystem.BaseCharacter character)
        {
            _characterMoveController.BackwardMovingOn = moveBackwards;

            var task = new PathFindingTask();
            task.endPosition = target;
            if (_transitionalPoints != null && _transitionalPoints.Length > 0)
            {
                task.transitionalPositions = new List<Vector3>(_transitionalPoints.Length);

                for (int i = 0; i < _transitionalPoints.Length; i++)
                {
                    var point = GameController.Instance.WayPoints.WaypointSystem.GetPointById(_transitionalPoints[i]);
                    if (point != null)
                    {
                        task.transitionalPositions.Add(point.Position);
                    }
                }
            }

            _characterMoveController.MoveToTarget(task, speed, directionToLookAfter);
        }

        public override void Update()
        {
            if (_characterMoveController == null || !_characterMoveController.IsMoving)
            {
                Finish();
            }
        }

        /// <summary>
        /// postIdleName takes priority: when it is set, the AI special action runs and
        /// postAnimationName is ignored.
        /// </summary>
        private void PlaySpecialPostAction()
        {
            if (!string.IsNullOrEmpty(postIdleName))
            {
                TryPlaySpecialPostAction();
            }
            else if (!string.IsNullOrEmpty(postAnimationName))
            {
                var character = GameController.Instance.Characters.GetCharacterByName(characterName);
                if (character != null)
                {
                    character.MovementController.SetDirection(postDirectionToLook);
                    character.AnimController.PlayTriggerAnimation(postAnimationName);
                }
            }
        }

        private void TryPlaySpecialPostAction()
        {
            var character = GameController.Instance.Characters.GetCharacterByName(characterName);

            if (character != null && character.CharacterAI != null)
            {
                character.CharacterAI.Enable(true);
                character.CharacterAI.RunRandomSpecialAction(postIdleName, true);
            }
            else if (ResourceManager.GetGeneralSettings().DebugMode)
                Debug.LogErrorFormat("SpecialIdleAction: Character or MainCharacterAI or idleName  is null. {0}", characterName);
        }
    }

}
