/*
 * A special event's reward: a reward pack (simple, weighted, percentage, ...). GetRewardsList draws
 * the pack's rewards once and keeps them until they are taken, so that what a window shows is what
 * TakeReward gives; TakeReward receives them once, and the save keeps that the reward was received
 * (rewardReceived) until the event is reset.
 */
using System.Linq;
using UnityEngine;

public class RewardEventPart : EventPart
{
	[SerializeField]
	private BaseRewardPack _rewardPack;

	private RewardsList _rewardsList;

	public bool RewardTaken { get; private set; }

	public override void OnInit()
	{
	}

	public T GetPack<T>() where T : BaseRewardPack
	{
		return _rewardPack as T;
	}

	public RewardsList GetRewardsList()
	{
		if (_rewardsList == null)
		{
			_rewardsList = new RewardsList(_rewardPack == null
				? new System.Collections.Generic.List<BaseReward>()
				: _rewardPack.GetRewards().ToList());
		}
		return _rewardsList;
	}

	public void TakeReward()
	{
		if (RewardTaken)
		{
			return;
		}
		GetRewardsList().ReceiveAllRewards();
		RewardTaken = true;
		_rewardsList = null;
	}

	public override void ResetEvent()
	{
		RewardTaken = false;
		_rewardsList = null;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.rewardReceived = RewardTaken;
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		RewardTaken = specialEventSaveItem.rewardReceived;
	}
}
