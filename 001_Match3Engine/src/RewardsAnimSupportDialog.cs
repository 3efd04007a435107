/*
 * The dialog that stands over the others while a dialog's rewards fly to their counters: opened with
 * the rewards (RewardsAnimSupportParams: the rewards and the counters' kinds it shows besides), it
 * keeps them until the dialog that opened it closes it. Each reward type's view and counter point, where
 * its rewards fly to, is one of its supports (a type without one has none).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RewardsAnimSupportDialog : BaseDialog
{
	[SerializeField]
	private List<RewardAnimSupport> _rewardAnimSupports = new List<RewardAnimSupport>();

	public RewardsAnimSupportParams Params { get; private set; }

	public RewardAnimSupport GetRewardAnimSupportByType(RewardType rewardType)
	{
		return _rewardAnimSupports.FirstOrDefault(x => x.rewardType == rewardType);
	}

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);
		Params = param.OfType<RewardsAnimSupportParams>().FirstOrDefault();
	}
}
