/*
 * Quest action that turns a named character to a direction, plays a trigger animation, and
 * finishes once the animation controller reports that the set animation ended.
 */
using CharacterSystem;

namespace Assets.Scripts.Actions
{
	public class AnimWithDirectionAction : ScActionBase	
	{
		public string CharacterName;
		public int DirectionToLook;
		public string Animation;
		public bool PlayInReverse;

		BaseCharacter character;
		
		public override void Start()
		{
			base.Start();  
			
			character = GameController.Instance.Characters.GetCharacterByName(CharacterName);
			if (character == null)
			{
				return;
			}
					
			character.MovementController.SetDirection(DirectionToLook);
			character.AnimController.PlayTriggerAnimation(Animation, PlayInReverse);
		}

		public override void Finish()
		{
			base.Finish();
		}

		public override void Update()
		{
			// An unknown character name means nothing was played, so the action ends at the first
			// update instead of waiting.
			if (character == null) {
				Finish();
				return;
			}
			
			if (character.AnimController.isSetAnimationEnd)
			{			
				Finish();
			}
		}
	}
}
