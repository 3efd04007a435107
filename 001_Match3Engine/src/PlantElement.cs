/// <summary>
/// Runtime state of one garden plant. It copies its settings from PlantElementData, starts locked,
/// and records watering progress, seed level and pending reward counts, which PlantationController
/// reads and updates.
/// </summary>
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

	public string SpriteName { get; private set; }

	public PlantElement(PlantElementData data)
	{
		Id = data.id;
		ElementName = data.elementName;
		SpriteName = data.spriteName;
		questToStartId = data.questToStartId;
		pourCount = data.pourCount;
		pourStep = data.pourStep;
		timeBetweenPour = data.timeBetweenWatering;
		rewardCount = data.reward;
		Locked = true;
	}

	/// <summary>
	/// Seed level starts at 0, so level 0 means one seed.
	/// </summary>
	public int CurrentSeedCount
	{
		get { return currentSeedLevel + 1; }
	}

	/// <summary>
	/// Example: pourCount 5 and currentPourCount 2 leave 3 waterings.
	/// </summary>
	public int PourCountRemains
	{
		get { return pourCount - currentPourCount; }
	}
}
