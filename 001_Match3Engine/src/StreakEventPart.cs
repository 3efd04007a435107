/*
 * A win streak event: the number of match-3 levels won in a row (ProgressLevels, kept in the event's
 * save) grows with each level completed and falls back to none when a level is lost (GameController's
 * OnLoseLife). The streak's pack is the last of the packs whose number of levels it has reached
 * (GetPackIndex, 0 before the first): the windows show that pack's look and its rewards
 * (GetRewardList).
 */
using System.Linq;
using UnityEngine;

public class StreakEventPart : EventPart
{
	[SerializeField]
	private int[] _packsLevels;

	[SerializeField]
	private BaseRewardPack[] _packsRewards;

	public int ProgressLevels { get; private set; }

	public override void OnInit()
	{
		MonoSingleton<GameController>.Instance.OnLoseLife.RemoveListener(OnLevelLost);
		MonoSingleton<GameController>.Instance.OnLoseLife.AddListener(OnLevelLost);
	}

	public int GetPackIndex()
	{
		int index = 0;
		if (_packsLevels != null)
		{
			for (int i = 0; i < _packsLevels.Length; i++)
			{
				if (ProgressLevels >= _packsLevels[i])
				{
					index = i;
				}
			}
		}
		return index;
	}

	public RewardsList GetRewardList()
	{
		int index = GetPackIndex();
		if (_packsRewards == null || index >= _packsRewards.Length || _packsRewards[index] == null)
		{
			return null;
		}
		return new RewardsList(_packsRewards[index].GetRewards().ToList());
	}

	public override void OnGameEvent(GameEventArgs args)
	{
		if (args.eventType == GameEventType.LevelCompleted && EventItem.Started && EventItem.IsAvailable())
		{
			ProgressLevels++;
		}
	}

	private void OnLevelLost()
	{
		ProgressLevels = 0;
	}

	public override void ResetEvent()
	{
		ProgressLevels = 0;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.progress = ProgressLevels;
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		ProgressLevels = specialEventSaveItem.progress;
	}
}
