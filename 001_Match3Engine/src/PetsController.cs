/*
 * The player's pets (GameController.MyPets): a pet's lot unlocked brings its character into the
 * garden, its first skin is given with it, and its reward icon (the garden's main window's characters'
 * icons) pays the pet's reward (the lot's rewardCoins) once, shown in the pet reward popup. The lots'
 * states are saved by the magic box.
 */
public class PetsController
{
	private static GameController Game
	{
		get { return MonoSingleton<GameController>.Instance; }
	}

	public CharacterSystem.BaseCharacter CreatePetCharacter(AnimalCollectionElement pet, bool preview)
	{
		CharacterSystem.BaseCharacter character = pet.Character;
		if (character == null)
		{
			character = Game.Characters.CreateCharacterInScene(pet.ElementName, pet.StartPosition, UnityEngine.Vector3.zero, null);
		}
		return character;
	}

	public void UnlockPetAndCreateCharacter(AnimalCollectionElement pet, bool showPopup = true)
	{
		pet.UnlockElementSilent();
		CharacterSystem.BaseCharacter character = CreatePetCharacter(pet, false);
		GameWindow().charactersIconsContainer.AddCharacterIcon(character, Assets.Scripts.Core.Types.EatState.GetReward);
		Game.MagicBox.Save();
	}

	/// <summary>
	/// Gives the pet its first skin of the catalogue.
	/// </summary>
	public void UnlockDefaultSkin(AnimalCollectionElement pet)
	{
		foreach (ShopElement skin in Game.MagicBox.GetPetSkins(pet.ElementName))
		{
			skin.UnlockElementSilent();
			Game.MagicBox.Save();
			return;
		}
	}

	public void TakePetReward(AnimalCollectionElement pet)
	{
		GameWindow().charactersIconsContainer.RemoveCharacterIcon(pet.Character);
		BaseReward reward = BaseReward.CreateRewardByType(RewardType.Coins, pet.Data.rewardCoins);
		reward.ReceiveReward();
		UIPetRewardPopup popup = UIMainController.Instance.GetWindow<UIPetRewardPopup>(UIConstants.WINDOW_PET_REWARD);
		popup.SetData(pet, reward);
		popup.OpenPopup();
	}

	private static UIGameWindow GameWindow()
	{
		return UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
	}
}
