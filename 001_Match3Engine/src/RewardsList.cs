/*
 * Holds an ordered list of rewards and applies operations to all of them. The constructors build
 * the list from a JSON array or from old- or new-format reward data, each through
 * BaseReward.CreateRewardByRewardData, or they take an existing list as is. Receive, tracking and
 * post-action calls go to each reward in list order. The coin getters either pick or sum coin
 * values, and the analytics getters join per-reward names with commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SimpleJSON;

public class RewardsList
{
    public List<BaseReward> Rewards;

    public RewardsList(JSONArray rewardsJSON, string fieldName = "id")
    {
        Rewards = new List<BaseReward>();
        for (int i = 0; i < rewardsJSON.Count; i++)
        {
            // The type name is parsed case-insensitively from the field named by fieldName. An
            // unknown name makes Enum.Parse throw, which ends construction.
            RewardType type = (RewardType) Enum.Parse(typeof(RewardType), rewardsJSON[i][fieldName], true);
            int amount = rewardsJSON[i]["amount"].AsInt;
            string itemId = rewardsJSON[i]["itemId"];
            
            BaseReward reward = BaseReward.CreateRewardByRewardData(new RewardData
            {
                type = type,
                amount = amount,
                itemId = itemId
            });
            
            Rewards.Add(reward);
        }
    }

    public RewardsList(IEnumerable<RewardDataOldFormat> list)
    {
        // Old-format entries are converted with ToNewFormat before each reward is created.
        Rewards = list.Select(x => BaseReward.CreateRewardByRewardData(x.ToNewFormat())).ToList();
    }

    public RewardsList(IEnumerable<RewardData> list)
    {
        Rewards = list.Select(BaseReward.CreateRewardByRewardData).ToList();
    }

    public RewardsList(List<BaseReward> list)
    {
        // Stores the caller's list reference, so later changes to that list show up here.
        Rewards = list;
    }

    public void ReceiveAllRewards(RewardSourceType type = RewardSourceType.Default)
    {
        // Every reward receives its own data object with dontRefreshUI set, so receiving does not
        // ask for a UI refresh.
        Rewards.ForEach(x => x.ReceiveReward(new RecieveRewardData()
        {
            dontRefreshUI = true,
            type = type
        }));
    }

    /// <summary>
    /// If you send the sourceTypeId, you must also send the RewardSourceType parameter, or default will be default
    /// </summary>
    public void ReceiveAllRewards(string sourceTypeId, RewardSourceType type = RewardSourceType.Default)
    {
        Rewards.ForEach(x => x.ReceiveReward(new RecieveRewardData()
        {
            dontRefreshUI = true,
            type = type,
            sourceTypeId = sourceTypeId
        }));
    }

    public void TrackProductMovement(ProductMovementSource source)
    {
        Rewards.ForEach(x => x.TrackProductMovement(source));
    }

    public int GetReceivedCoinsValue()
    {
        if (Rewards.Count <= 0)
            return 0;

        return Rewards.Sum(x => x.GetReceivedCoinsValue());
    }

    public void InvokeAllPostActions()
    {
        Rewards.ForEach(x => x.DoPostAction());
    }

    public CoinsReward GetCoinsReward()
    {
        // Only the first CoinsReward counts. GetTotalCoinsValue instead sums GetCoinsValue over
        // every reward.
        return Rewards.FirstOrDefault(x => x is CoinsReward) as CoinsReward;
    }

    public int GetCoinsValue()
    {
        var coin = GetCoinsReward();
        if (coin == null)
            return 0;

        return coin.GetAmount();
    }
    
    public int GetTotalCoinsValue()
    {
        return Rewards.Sum(x => x.GetCoinsValue());
    }

    public T GetRewardByType<T>() where T : BaseReward
    {
        return Rewards.FirstOrDefault(x => x is T) as T;
    }

    public string GetFullAnalyticsName()
    {
        var str = new StringBuilder();
        // A comma goes only between entries: rewards A, B and C give "A,B,C", and an empty list
        // gives an empty string.
        for (int i = 0; i < Rewards.Count; i++)
        {
            str.Append(Rewards[i].GetFullAnalyticsName());
            if (i < Rewards.Count - 1)
            {
                str.Append(',');
            }
        }

        return str.ToString();
    }

    public string GetAnalyticsName()
    {
        var str = new StringBuilder();
        for (int i = 0; i < Rewards.Count; i++)
        {
            str.Append(Rewards[i].GetAnalyticsName());
            if (i < Rewards.Count - 1)
            {
                str.Append(',');
            }
        }

        return str.ToString();
    }
}
