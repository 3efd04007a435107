/*
 * Unlocks a pet skin from the magic box and applies it to the named character.
 */
using DevToDev.Analytics;

public class PetSkinReward : BaseReward
{
	private string _petName;

	private string _skinId;

	public PetSkinReward(string petName, string skinId)
		: base(1, RewardType.PetSkin)
	{
		_petName = petName;
		_skinId = skinId;
	}

	/// <summary>
	/// The roulette may offer this only when the pet exists and the skin is found and still locked,
	/// so an owned skin is not rolled again.
	/// </summary>
	public override bool IsReceivableFromRoulette()
	{
		CharacterSystem.BaseCharacter characterByName = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(_petName);
		bool result;
		if (characterByName == null)
		{
			result = false;
		}
		else
		{
			ShopElement petSkinById = MonoSingleton<GameController>.Instance.MagicBox.GetPetSkinById(_skinId);
			result = (petSkinById != null && petSkinById.Locked);
		}
		return result;
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		ShopElement petSkinById = MonoSingleton<GameController>.Instance.MagicBox.GetPetSkinById(_skinId);
		// Without a matching skin nothing happens. With one, the skin is unlocked before the
		// character is set to wear it.
		if (petSkinById != null)
		{
			petSkinById.Locked = false;
			MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(_petName).SetCharacterSkin(_skinId);
		}
	}

	public override string GetAnalyticsName()
	{
		// The analytics name joins pet and skin ids, for example pet_skin_cat_red for "cat" and
		// "red".
		return string.Format("pet_skin_{0}_{1}", _petName, _skinId);
	}
}
