/*
 * Ties a challenge definition asset (DCSO) to that challenge's saved progress record, which is
 * looked up by Id in the storage singleton's history and created on demand. Progress is kept as a
 * count of unlocked levels (M3Index) that indexes into the asset's ordered level list.
 * GetAvailability runs the prerequisite, expiry, completion and reward checks in a fixed order and
 * reports the first that fails. RecalculateExpired syncs the stored end time and the Expired flag
 * from EndTime. Rewards for a level are drawn at random by weight from the options that have no
 * requirement.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Quests;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DailyChallenge
{
	public DailyChallengeSO DCSO;

	public string Id { get; set; }

	public DailyChallengeType Type { get; set; }

	public int MinMatch3Level { get; set; }

	public int MaxMatch3Level { get; set; }

	public bool IsReplayable { get; set; }

	public int StartTime { get; set; }

	public int EndTime { get; set; }

	public bool Expired { get; set; }

	/// <summary>
	/// Reading does not create a history record and yields None when there is none, but setting
	/// creates one first.
	/// </summary>
	public DailyChallengeState CurrentState
	{
		get
		{
			DailyChallengeHistoryItem challengeProgress = ChallengeProgress;
			return challengeProgress != null ? challengeProgress.CurrentState : DailyChallengeState.None;
		}
		set
		{
			DailyChallengeHistoryItem orCreateChallengeProgress = GetOrCreateChallengeProgress();
			orCreateChallengeProgress.CurrentState = value;
		}
	}

	/// <summary>
	/// Looked up again on every access rather than cached, so changes made directly to the history
	/// are seen at once.
	/// </summary>
	private DailyChallengeHistoryItem ChallengeProgress => MonoSingleton<StorageController>.Instance.DCHistory.GetItemById(Id);

	/// <summary>
	/// Only writes when a record already exists; without one the call does nothing, unlike the
	/// getter, which creates a record.
	/// </summary>
	public void SetCurrentMatch3UnLockCount(int count)
	{
		if (ChallengeProgress != null)
		{
			ChallengeProgress.M3Index = count;
		}
	}

	/// <summary>
	/// Creates a record with index 0 if none exists, so a new challenge reports 0.
	/// </summary>
	public int GetCurrentMatch3UnlockCount()
	{
		DailyChallengeHistoryItem orCreateChallengeProgress = GetOrCreateChallengeProgress();
		return (orCreateChallengeProgress != null) ? orCreateChallengeProgress.M3Index : 0;
	}

	/// <summary>
	/// For Normal challenges a newer EndTime than the stored one starts a fresh round. For example,
	/// stored 1000 and current 2000 stores 2000 and resets the state to None. Expired needs a
	/// positive EndTime, so 0 means no time limit.
	/// </summary>
	public void RecalculateExpired()
	{
		if (Type == DailyChallengeType.Normal)
		{
			DailyChallengeHistoryItem orCreateChallengeProgress = GetOrCreateChallengeProgress();
			if (orCreateChallengeProgress.EndTime < EndTime)
			{
				orCreateChallengeProgress.EndTime = EndTime;
				orCreateChallengeProgress.CurrentState = DailyChallengeState.None;
			}
		}
		Expired = (EndTime > 0 && EndTime <= DateTimeUtils.GetCurrentTime());
	}

	public bool IsTimedOffer()
	{
		return EndTime > 0;
	}

	public void SaveEndTime()
	{
		ChallengeProgress.EndTime = EndTime;
	}

	public DailyChallengeHistoryItem GetOrCreateChallengeProgress()
	{
		if (ChallengeProgress == null)
		{
			MonoSingleton<StorageController>.Instance.DCHistory.AddDailyChallengehistoryItem(Id, Type, 0, 0, EndTime);
		}
		return MonoSingleton<StorageController>.Instance.DCHistory.GetItemById(Id);
	}

	/// <summary>
	/// With remaining set, levels already unlocked are skipped. For example, 5 levels and an unlock
	/// count of 2 return entries 2 to 4 as three ints, parsed from their string form.
	/// </summary>
	public int[] GetMatch3Levels(bool remaining = false)
	{
		int num = 0;
		if (remaining)
		{
			num = GetCurrentMatch3UnlockCount();
		}
		int[] array = new int[DCSO.levels.Length - num];
		for (int i = num; i < DCSO.levels.Length; i++)
		{
			int num2 = Convert.ToInt32(DCSO.levels[i]);
			array[i - num] = num2;
		}
		return array;
	}

	public int Match3LevelListLength()
	{
		if (DCSO.levels == null)
		{
			return 0;
		}
		return DCSO.levels.Length;
	}

	public bool IsAvailable()
	{
		return GetAvailability() == DailyChallengeAvailabilty.Available;
	}

	/// <summary>
	/// The order decides which reason is reported: an expired challenge whose player level is too
	/// low reports InsufficientM3Level, not Expired.
	/// </summary>
	public DailyChallengeAvailabilty GetAvailability()
	{
		if (!CheckMatch3Level())
		{
			return DailyChallengeAvailabilty.InsufficientM3Level;
		}
		if (!CheckQuestCompleted())
		{
			return DailyChallengeAvailabilty.QuestConditionNotFulfilled;
		}
		if (!CheckBuildingRepaired())
		{
			return DailyChallengeAvailabilty.BuildingAvailable;
		}
		if (Expired)
		{
			return DailyChallengeAvailabilty.Expired;
		}
		if (CurrentState == DailyChallengeState.Completed)
		{
			return DailyChallengeAvailabilty.Completed;
		}
		if (!CheckReward())
		{
			return DailyChallengeAvailabilty.RewardNotAvailable;
		}
		return DailyChallengeAvailabilty.Available;
	}

	/// <summary>
	/// Outside Production, with both M3ForceFinishDC and DebugMode set, the count jumps straight to
	/// the full level count. Only Holiday challenges are marked Completed here once every level is
	/// unlocked.
	/// </summary>
	public void AddCurrentUnlockCount()
	{
		int num = GetCurrentMatch3UnlockCount();
		num++;
		GeneralSettings generalSettings = ResourceManager.GetGeneralSettings();
		if (generalSettings.environment != GeneralSettings.Environment.Production && generalSettings.M3ForceFinishDC && generalSettings.DebugMode)
		{
			num = Match3LevelListLength();
		}
		SetCurrentMatch3UnLockCount(num);
		if (GetCurrentMatch3UnlockCount() >= Match3LevelListLength() && Type == DailyChallengeType.Holiday)
		{
			CurrentState = DailyChallengeState.Completed;
		}
		if (generalSettings.DebugMode)
		{
			Debug.LogFormat("AddCurrentUnlockCount- CurrentMatch3UnLockCount: {0}", num);
		}
	}

	/// <summary>
	/// Goes negative once the end time has passed.
	/// </summary>
	public int GetSecondsLeft()
	{
		return EndTime - DateTimeUtils.GetCurrentTime();
	}

	/// <summary>
	/// Returns true only on the call that flips Expired from false to true; later calls return
	/// false, so callers can react once.
	/// </summary>
	public bool CheckExpiredNow()
	{
		if (!Expired)
		{
			RecalculateExpired();
			return Expired;
		}
		return false;
	}

	public bool IsLastLevel(int levelId)
	{
		return GetLevelIndex(levelId) == DCSO.levels.Length - 1;
	}

	/// <summary>
	/// Matches the decimal text of the id exactly against each entry, so an entry such as "07"
	/// never matches 7. Returns the first match, or -1.
	/// </summary>
	public int GetLevelIndex(int levelId)
	{
		string text = levelId.ToString();
		for (int i = 0; i < DCSO.levels.Length; i++)
		{
			if (text.Equals(DCSO.levels[i]))
			{
				return i;
			}
		}
		return -1;
	}

	public bool CheckReward()
	{
		if (DCSO.rewards != null && DCSO.rewards.Count > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gives the levelCount of each reward entry in list order, or null rather than an empty list
	/// when there are no rewards.
	/// </summary>
	public List<int> GetRewardLevels()
	{
		List<int> list = new List<int>();
		if (CheckReward())
		{
			for (int i = 0; i < DCSO.rewards.Count; i++)
			{
				list.Add(DCSO.rewards[i].levelCount);
			}
			return list;
		}
		return default(List<int>);
	}

	/// <summary>
	/// Only options whose GetRequirement returns null enter the weighted draw; null is returned
	/// when none qualify.
	/// </summary>
	public ChallengeRewardData GetRewardByLevelNumber(int levelNum)
	{
		RewardDataChallange rewardDataChallange = DCSO.rewards.FirstOrDefault((RewardDataChallange x) => x.levelCount == levelNum);
		if (rewardDataChallange.rewards != null && rewardDataChallange.rewards.Count > 0)
		{
			WeightedCollection<ChallengeRewardData> weightedCollection = new WeightedCollection<ChallengeRewardData>();
			for (int i = 0; i < rewardDataChallange.rewards.Count; i++)
			{
				ChallengeRewardData challengeRewardData = rewardDataChallange.rewards[i];
				BaseReward requirement = challengeRewardData.GetRequirement();
				if (requirement == null)
				{
					weightedCollection.Collection.Add(rewardDataChallange.rewards[i]);
				}
			}
			if (weightedCollection.Collection.Count > 0)
			{
				return weightedCollection.GetRandomWeightedItem();
			}
		}
		return default(ChallengeRewardData);
	}

	/// <summary>
	/// A bound of 0 disables that side. For example, Min 10, Max 0 and player level 12 passes.
	/// </summary>
	private bool CheckMatch3Level()
	{
		int match3Level = MonoSingleton<StorageController>.Instance.Progress.Match3Level;
		if ((MinMatch3Level == 0 || match3Level >= MinMatch3Level) && (MaxMatch3Level == 0 || match3Level <= MaxMatch3Level))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// An empty id means no quest is required; otherwise the quest must exist and be in the
	/// Complete state.
	/// </summary>
	private bool CheckQuestCompleted()
	{
		if (string.Empty.Equals(DCSO.completedQuestId))
		{
			return true;
		}
		Quest questByName = MonoSingleton<QuestSystem>.Instance.GetQuestByName(DCSO.completedQuestId);
		if (questByName == null || questByName.Status != Quest.State.Complete)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// An empty id means no building is required; otherwise the building must exist and report
	/// IsBuilt.
	/// </summary>
	private bool CheckBuildingRepaired()
	{
		if (string.Empty.Equals(DCSO.needfullBuildingId))
		{
			return true;
		}
		Building buildingByName = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(DCSO.needfullBuildingId);
		if (buildingByName == null || !buildingByName.IsBuilt())
		{
			return false;
		}
		return true;
	}
}
