/*
 * An event's rewards as product packs (the battle pass's, the daily tasks'): each is received once
 * (ApplyReward uses its pack); the indexes of those received are kept in the event's save (rewards).
 * Each is won at its level of the event's progress: those reached and not received are available.
 */
using System.Collections.Generic;

public class RewardProductPart : EventPart
{
    public List<RewardProductEventData> rewards = new List<RewardProductEventData>();

    public override void OnInit()
    {
    }

    public bool IsReceived(int index)
    {
        return index >= 0 && index < rewards.Count && rewards[index].Received;
    }

    public bool IsAllRewardsReceived()
    {
        return rewards.TrueForAll(x => x.Received);
    }

    // The index of the reward being worked for at this progress: the first whose level is not reached
    // (the count of rewards once all are reached).
    public int GetCurrentRewardIndex(int progress)
    {
        int index = rewards.FindIndex(x => progress < x.level);
        return index < 0 ? rewards.Count : index;
    }

    // The rewards reached at this progress and not received yet, in order.
    public List<int> GetAvailableRewardsIndexes(int progress)
    {
        var indexes = new List<int>();
        for (int i = 0; i < rewards.Count; i++)
        {
            if (rewards[i].level <= progress && !rewards[i].Received)
            {
                indexes.Add(i);
            }
        }
        return indexes;
    }

    public bool HasAvailableReward(int progress)
    {
        return GetAvailableRewardsIndexes(progress).Count > 0;
    }

    // The first reward reached and not received yet, or -1.
    public int GetNextRewardIndex(int progress)
    {
        List<int> indexes = GetAvailableRewardsIndexes(progress);
        return indexes.Count > 0 ? indexes[0] : -1;
    }

    // The last reward received, or -1.
    public int GetLastRewardIndex()
    {
        return rewards.FindLastIndex(x => x.Received);
    }

    public bool IsLastRewardReceived()
    {
        return rewards.Count > 0 && rewards[rewards.Count - 1].Received;
    }

    public void ApplyReward(int index)
    {
        if (index < 0 || index >= rewards.Count || rewards[index].Received)
        {
            return;
        }
        rewards[index].Received = true;
        rewards[index].pack.Use();
    }

    public void Reset()
    {
        rewards.ForEach(x => x.Received = false);
    }

    public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.ApplyData(specialEventSaveItem);
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].Received = specialEventSaveItem.rewards.Contains(i);
        }
    }

    public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.UpdateData(specialEventSaveItem);
        specialEventSaveItem.rewards.Clear();
        for (int i = 0; i < rewards.Count; i++)
        {
            if (rewards[i].Received)
            {
                specialEventSaveItem.rewards.Add(i);
            }
        }
    }
}
