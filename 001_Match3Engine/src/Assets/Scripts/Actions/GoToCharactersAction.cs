/*
 * Quest action that moves several characters at once, each with its own target and start delay. It
 * completes when every mover has started and come to rest. GetAction turns each entry's pointId
 * into its target. Start wraps each character that is found in a MovingCharacter and starts those
 * with no delay. Update starts delayed movers once their delay has passed, stops any mover that
 * has come to rest, and finishes once no mover is pending or still moving.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	[Serializable]
	public class GoToCharacterData
	{
		public string characterName;
		public int directionToLookAfter;
		
		public string pointId;
		public Vector3 target;
		public float speed = 2f;
		public bool moveBackwards = false;
		/// <summary>
		/// Seconds after Start before this character begins moving. Zero or less starts the move
		/// within Start.
		/// </summary>
		public float delay;
	}
    
    public class MovingCharacter
    {
	    public CharacterSystem.BaseCharacter character;
	    public GoToCharacterData cd;
	    /// <summary>
	    /// started prevents the move from being issued twice. stopped prevents Stop from being
	    /// called again every frame.
	    /// </summary>
	    public bool started = false;
	    public bool stopped = false;
		
		public void StartMove()
		{
			started = true;
			var moveController = character.MovementController;
			moveController.BackwardMovingOn = cd.moveBackwards;
			moveController.MoveToTarget(cd.target, cd.speed, cd.directionToLookAfter);
		}

		public bool IsMoving()
		{
			return character.MovementController != null && character.MovementController.IsMoving;
		}

		public void Stop()
		{
			stopped = true;
			if (character.MovementController != null)
			{
				character.MovementController.Stop();
			}
		}
    }
    
	public class GoToCharactersAction : ScActionBase
	{
		public List<GoToCharacterData> characterDatas = new List<GoToCharacterData>();
		private float _actionStartTime;
		
		private List<MovingCharacter> _characters = new List<MovingCharacter>();

		public override ScActionBase GetAction(Quest ParentQuest)
		{
			base.Start();
			for (int i = 0; i < characterDatas.Count; i++)
			{
				var cd = characterDatas[i];
				if (!string.IsNullOrEmpty(cd.pointId))
				{
					var point = GameController.Instance.WayPoints.WaypointSystem.GetPointById(cd.pointId);
					if (point != null)
					{
						cd.target = point.Position;
					}
				}
			}
			this.ParentQuest = ParentQuest;
			return this;
		}

		public override void Start()
		{
			base.Start();
			_actionStartTime = Time.time;
			_characters.Clear();
			for (int i = 0; i < characterDatas.Count; i++)
			{
				var cd = characterDatas[i];
				var character = GameController.Instance.Characters.GetCharacterByName(cd.characterName);

				// Characters that are not found are left out, so they never keep the action open.
				// If none are found, the first Update finishes.
				if (character == null)
					continue;

				var mc = new MovingCharacter()
				{
					character = character,
					cd = cd
				};
				_characters.Add(mc);

				if (mc.cd.delay <= 0f)
				{
					mc.StartMove();
				}
			}
		}

		public override void Finish()
		{
			for (int i = 0; i < _characters.Count; i++)
			{
				var mc = _characters[i];
				if (mc.character.MovementController != null)
				{
					mc.character.MovementController.Stop();
				}
			}
			base.Finish();
		}

		public override void Update()
		{
			for (int i = 0; i < _characters.Count; i++)
			{
				var mc = _characters[i];
				// Example: if Start ran at time 10 and the delay is 1.5, the move starts on the
				// first frame after time 11.5.
				if (!mc.started && Time.time > _actionStartTime + mc.cd.delay)
				{
					mc.StartMove();
				}
			}

			for (int i = 0; i < _characters.Count; i++)
			{
				var mc = _characters[i];
				if (mc.started && !mc.IsMoving() && !mc.stopped)
				{
					mc.Stop();
				}
			}

			for (int i = 0; i < _characters.Count; i++)
			{
				var mc = _characters[i];
				if (!mc.started || mc.IsMoving())
				{
					return;
				}
			}

		    Finish();
		}
	}
}
