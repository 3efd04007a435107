/*
 * The kind of reward that a plant of the plantation shows in the UI (PlantElement.rewardType): the
 * plantation's harvest pays coins.
 */
public enum GardenRewardType
{
	Coins
}
