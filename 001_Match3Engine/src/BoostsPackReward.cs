/*
 * Bundles several booster rewards into one reward: receiving and tracking are forwarded to each
 * booster in the list, in list order.
 */
using DevToDev.Analytics;
using System.Collections.Generic;

public class BoostsPackReward : BaseReward
{
	private List<BoosterReward> _boosterRewards;

	public BoostsPackReward(List<BoosterReward> list)
	{
		// Stores the caller's list itself, so later changes to that list change the pack.
		_boosterRewards = list;
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		_boosterRewards.ForEach(delegate (BoosterReward x)
		{
			// Each booster gets default data, so flags passed to the pack are not forwarded.
			x.ReceiveReward(default(RecieveRewardData));
		});
	}

	public override void TrackProductMovement(ProductMovementSource source)
	{
		_boosterRewards.ForEach(delegate (BoosterReward x)
		{
			x.TrackProductMovement(source);
		});
	}

	public override string GetAnalyticsName()
	{
		return null;
	}
}
