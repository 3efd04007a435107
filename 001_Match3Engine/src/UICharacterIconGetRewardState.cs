/*
 * Reward icon for a character: a click runs the base handler, passes GetReward to the character,
 * and for pets also claims the matching collection entry's reward.
 */
using Assets.Scripts.Core.Types;
using UnityEngine;
using UnityEngine.UI;

public class UICharacterIconGetRewardState : UICharactersIconBase
{
	public Image progressBarImage;

	public float minValue = 0.05f;

	public override EatState GetIconType()
	{
		return EatState.GetReward;
	}

	public override void OnIconClick()
	{
		base.OnIconClick();
		_parent.OnBuildingClick(GetIconType());
		if (_parent is PetCharacter)
		{
			// The lookup is by character name; no match skips the claim.
			AnimalCollectionElement petAnimalByName = MonoSingleton<GameController>.Instance.MagicBox.GetPetAnimalByName(_parent.characterName);
			if (petAnimalByName != null)
			{
				MonoSingleton<GameController>.Instance.MyPets.TakePetReward(petAnimalByName);
			}
		}
	}
}
