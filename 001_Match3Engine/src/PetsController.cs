/*
 * The player's pets (GameController.MyPets): a pet's lot unlocked brings its character into the
 * garden, its first skin is given with it, and its reward icon (the garden's main window's characters'
 * icons) pays the pet's reward (the lot's rewardCoins) once, shown in the pet reward popup. The lots'
 * states are saved by the magic box, the reward taken with the lot's save; the owned pets come back
 * each time the garden loads.
 */
using System.Linq;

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

	/// <summary>
	/// The owned pets come back as the garden loads, from the lots' saves; a pet whose reward is not
	/// taken yet shows its reward icon again.
	/// </summary>
	public void CreateUnlockedPets()
	{
		foreach (AnimalCollectionElement pet in Game.MagicBox.GetAllShopElements().OfType<AnimalCollectionElement>().Where(x => !x.Locked))
		{
			CharacterSystem.BaseCharacter character = CreatePetCharacter(pet, false);
			if (!SaveOf(pet).CheckFlags(CollectionItemSave.SaveFlags.RewardTaken))
			{
				GameWindow().charactersIconsContainer.AddCharacterIcon(character, Assets.Scripts.Core.Types.EatState.GetReward);
			}
		}
	}

	public void TakePetReward(AnimalCollectionElement pet)
	{
		SaveOf(pet).SetFlags(CollectionItemSave.SaveFlags.RewardTaken, true);
		GameWindow().charactersIconsContainer.RemoveCharacterIcon(pet.Character);
		BaseReward reward = BaseReward.CreateRewardByType(RewardType.Coins, pet.Data.rewardCoins);
		reward.ReceiveReward();
		UIPetRewardPopup popup = UIMainController.Instance.GetWindow<UIPetRewardPopup>(UIConstants.WINDOW_PET_REWARD);
		popup.SetData(pet, reward);
		popup.OpenPopup();
	}

	private static CollectionItemSave SaveOf(AnimalCollectionElement pet)
	{
		return MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.CB.GetOrCreate(pet.SaveId);
	}

	private static UIGameWindow GameWindow()
	{
		return UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
	}
}
