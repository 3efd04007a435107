/*
 * Quest action that plays a trigger animation on a named character or, when no character has that
 * name, on every animation object with that name, then waits for the animation to end.
 */
using System.Collections.Generic;
using CharacterSystem;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class AnimationAction : ScActionBase	
	{
		public string CharacterName;

		public string Animation;

		public int DirectionToLook;

		public bool PlayInReverse;

		BaseCharacter character;

		List<AnimationObject> animationObjects;
	
		public override void Start()
		{
			base.Start();
			character = GameController.Instance.Characters.GetCharacterByName(CharacterName);
			if (character != null)
			{
				character.MovementController.SetDirection(DirectionToLook);
				character.AnimController.PlayTriggerAnimation(Animation, PlayInReverse);
			}
			else
			{
				// Fallback: the name is looked up among animation objects, and if none match the
				// action finishes at once.
				animationObjects = new List<AnimationObject>();
				animationObjects = GameController.Instance.GetAnimationObjectByName(CharacterName);
				if (animationObjects != null && animationObjects.Count > 0)
				{
					foreach (var animObj in animationObjects)
					{
						animObj.MovementController.SetDirection(DirectionToLook);
						animObj.AnimController.PlayTriggerAnimation(Animation, PlayInReverse);
					}
				}
				else
				{
					Finish();
				}
			}

			// Fire-and-forget mode finishes right after the animation starts instead of waiting in
			// Update.
			if (DoNotWaitForFinish)
			{
				Finish();
			}
		}

		public override void Finish()
		{
			base.Finish();
		}

		public override void Update()
		{
			if (character != null && character.AnimController.isSetAnimationEnd)
			{			
				Finish();
			}else if (animationObjects != null && animationObjects.Count > 0)
			{
				// Finishing waits for all objects: any live object still playing returns early,
				// and null objects or ones without an animation controller are skipped.
				foreach (var animObj in animationObjects)
				{
					if (animObj != null && animObj.AnimController != null)
					{
						if (!animObj.AnimController.isSetAnimationEnd)
							return;
					}
				}
			
				Finish();
			}
		}
	}
}
