public class PlantElement : BaseLockedObject
{
	public enum PlantPourStatus
	{
		BetweenPour,
		NeedWater,
		GetReward
	}

	public int lastPourTime;

	public int currentPourCount;

	public int currentSeedLevel;

	public int currentRewardCount;

	public int pourCount;

	public int pourStep;

	public int timeBetweenPour;

	public int rewardCount;

	public string questToStartId;

	public float remainingTimeForNextPour;

	/// <summary>
	/// Сюда будет записываться награда для UI
	/// </summary>
	public GardenRewardType rewardType;

	public PlantPourStatus currentPourState;

	public int CurrentSeedCount
	{
		get { return currentSeedLevel + 1; }
	}

	public int PourCountRemains
	{
		get { return pourCount - currentPourCount; }
	}
}
