/*
 * An event's gifts by level (Patrick's): each gift is won at a level of the event's own levels and is
 * given once, when the window of a won level shows it (ApplyRewardForCurrentLevel); the level of the last
 * gift given (LastLevelGift) is kept in the event's save. The event is completed once the gift of its
 * last level is given.
 */
using System.Collections.Generic;
using System.Linq;

public class RewardPart : EventPart
{
	public List<RewardEventData> rewards = new List<RewardEventData>();

	public int LastLevelGift { get; set; }

	public override void OnInit()
	{
	}

	public int GetLastEventLevel()
	{
		return rewards.Count > 0 ? rewards[rewards.Count - 1].level : 0;
	}

	public bool IsCompleted()
	{
		return LastLevelGift >= GetLastEventLevel();
	}

	public RewardsList GetRewardListByLevel(int level)
	{
		RewardEventData gift = rewards.FirstOrDefault(x => x.level == level);
		return new RewardsList(gift != null ? gift.pack.GetRewards().ToList() : new List<BaseReward>());
	}

	public void ApplyRewardForCurrentLevel(int level)
	{
		RewardEventData gift = rewards.FirstOrDefault(x => x.level == level);
		if (gift == null || level <= LastLevelGift)
		{
			return;
		}
		LastLevelGift = level;
		foreach (BaseReward reward in gift.pack.GetRewards())
		{
			reward.ReceiveReward(default(RecieveRewardData));
		}
		EventItem.OnRewardReceived(gift.pack.name, level);
	}

	public override void ResetEvent()
	{
		LastLevelGift = 0;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.SetValue(SpecialEventSaveKey.LastLevelRewardReceived, LastLevelGift);
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		LastLevelGift = specialEventSaveItem.GetValue(SpecialEventSaveKey.LastLevelRewardReceived);
	}
}
