/*
 * The kinds of reward of the roulette, the pets, the town and the shop: CreateRewardByType makes
 * them here.
 */
public abstract partial class BaseReward
{
	static partial void CreateKindReward(RewardType type, int amount, string reqName, string additionalName, ref BaseReward reward)
	{
		switch (type)
		{
			case RewardType.RouletteSpin:
				reward = new RouletteSpinReward(reqName, amount);
				break;
			case RewardType.RouletteItem:
				reward = new RouletteItemReward(reqName);
				break;
			case RewardType.Animal:
				reward = new SimpleAnimalReward(reqName);
				break;
			case RewardType.PetSkin:
				reward = new PetSkinReward(reqName, additionalName);
				break;
			case RewardType.BuildingProgress:
				reward = new BuildingProgressReward(reqName, additionalName);
				break;
			case RewardType.ShopItem:
				reward = new ShopReward(reqName);
				break;
		}
	}
}
