/*
 * An event's rewards as product packs (the battle pass's, the daily tasks'): each is received once
 * (ApplyReward uses its pack); the indexes of those received are kept in the event's save (rewards).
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
