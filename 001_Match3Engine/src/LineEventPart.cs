/*
 * A line special event: the match-3 levels won while it runs (ProgressLevels, kept in the event's
 * save) move its character along a line of platforms; each platform ends at a check point (a number
 * of levels) that holds a reward. A reward whose check point is reached waits (GetPendingReward)
 * until the line's window shows it and takes it (TakePendingReward: the rewards are received and
 * its index joins the save's list of rewards received). The event is completed once every check
 * point's reward is taken.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LineEventPart : EventPart
{
	[SerializeField]
	private int[] _checkPoints;

	[SerializeField]
	private BaseRewardPack[] _rewards;

	private readonly List<int> _receivedRewards = new List<int>();

	public int ProgressLevels { get; private set; }

	public override void OnInit()
	{
	}

	public IEnumerable<int> GetProgressCheckPoints()
	{
		return _checkPoints ?? new int[0];
	}

	public RewardsList GetRewardData(int index)
	{
		if (_rewards == null || index < 0 || index >= _rewards.Length || _rewards[index] == null)
		{
			return null;
		}
		return new RewardsList(_rewards[index].GetRewards().ToList());
	}

	public LineRewardsList GetPendingReward()
	{
		int index = GetPendingRewardIndex();
		if (index < 0)
		{
			return null;
		}
		return new LineRewardsList { rewardsList = GetRewardData(index) };
	}

	public void TakePendingReward()
	{
		int index = GetPendingRewardIndex();
		if (index < 0)
		{
			return;
		}
		_receivedRewards.Add(index);
		RewardsList rewards = GetRewardData(index);
		if (rewards != null)
		{
			rewards.ReceiveAllRewards();
		}
	}

	public bool IsCompleted()
	{
		int count = _checkPoints == null ? 0 : _checkPoints.Length;
		for (int i = 0; i < count; i++)
		{
			if (!_receivedRewards.Contains(i))
			{
				return false;
			}
		}
		return true;
	}

	private int GetPendingRewardIndex()
	{
		int count = _checkPoints == null ? 0 : _checkPoints.Length;
		for (int i = 0; i < count; i++)
		{
			if (ProgressLevels >= _checkPoints[i] && !_receivedRewards.Contains(i))
			{
				return i;
			}
		}
		return -1;
	}

	public override void OnGameEvent(GameEventArgs args)
	{
		if (args.eventType == GameEventType.LevelCompleted && EventItem.Started && EventItem.IsAvailable())
		{
			ProgressLevels++;
		}
	}

	public override void ResetEvent()
	{
		ProgressLevels = 0;
		_receivedRewards.Clear();
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.progress = ProgressLevels;
		specialEventSaveItem.rewards = new List<int>(_receivedRewards);
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		ProgressLevels = specialEventSaveItem.progress;
		_receivedRewards.Clear();
		if (specialEventSaveItem.rewards != null)
		{
			_receivedRewards.AddRange(specialEventSaveItem.rewards);
		}
	}
}
