/*
 * Quest action that sets a bool animation parameter on a named character, or on every animation
 * object with that name, and finishes right away without waiting.
 */
using System.Collections.Generic;
using CharacterSystem;

namespace Assets.Scripts.Actions
{
	public class BoolAnimationAction : ScActionBase	
	{
		public string CharacterName;

		public string Animation;

		public int DirectionToLook;

		public bool IsPlayAnimation;

		BaseCharacter character;

		List<AnimationObject> animationObjects;
	
		public override void Start()
		{
			base.Start();	
			PlayBoolAnimation();
			Finish();
		}

		public override void ForceFinish()
		{
			base.ForceFinish();
			// On a forced finish the parameter is applied again only when IsPlayAnimation is
			// false, so a switch-off still happens while a switch-on is not repeated.
			if (!IsPlayAnimation) 
			{
				PlayBoolAnimation();
			}
		}
			
		private void PlayBoolAnimation()
		{
			character = GameController.Instance.Characters.GetCharacterByName(CharacterName);
			if (character != null)
			{
				character.MovementController.SetDirection(DirectionToLook);
				character.AnimController.PlayBoolAnimation(Animation, IsPlayAnimation);
			}
			else
			{
				animationObjects = new List<AnimationObject>();
				animationObjects = GameController.Instance.GetAnimationObjectByName(CharacterName);
				if (animationObjects != null && animationObjects.Count > 0)
				{
					foreach (var animObj in animationObjects)
					{
						// Animation objects may lack a movement controller, so direction is set
						// only when one exists.
						if(animObj.MovementController != null)
						{
							animObj.MovementController.SetDirection(DirectionToLook);
						}
						animObj.AnimController.PlayBoolAnimation(Animation, IsPlayAnimation);
					}
				}
			}
		}
	}
}
