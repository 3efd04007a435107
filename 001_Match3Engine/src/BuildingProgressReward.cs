/*
 * Grants one step of progress on a named building with a skin id, applied through the game
 * controller's locations.
 */
using DevToDev.Analytics;

public class BuildingProgressReward : BaseReward
{
	public string ObjectId { get; private set; }

	public string SkinId { get; private set; }

	public BuildingProgressReward(string objectId, string skinId)
		: base(1, RewardType.BuildingProgress)
	{
		ObjectId = objectId;
		SkinId = skinId;
	}

	/// <summary>
	/// The roulette may offer this only when the locations already know a building with this object
	/// id.
	/// </summary>
	public override bool IsReceivableFromRoulette()
	{
		Building buildingByName = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(ObjectId);
		return buildingByName != null;
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		MonoSingleton<GameController>.Instance.Locations.ProgressBuilding(ObjectId, SkinId);
	}

	public override string GetAnalyticsName()
	{
		// Both ids go into the analytics name, so a null skin id leaves an empty last part.
		return string.Format("building_progress_{0}_{1}", ObjectId, SkinId);
	}
}
