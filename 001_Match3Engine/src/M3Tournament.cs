/*
 * Client-side state of one tournament, fixed to a single type at construction. Server DTOs are
 * merged in through UpdateState, which also makes sure a reward table is loaded. The player's
 * current Position is then matched against that table to find the reward bracket and its reward
 * list. Rewards come from asset bundles: first the asset named by assetId, then a per-type
 * default.
 */
using M3Tournaments;

public class M3Tournament
{
    public M3Tournament(M3TournamentType type)
    {
        Type = type;
    }

    public M3TournamentType Type { get; private set; }
    public string Id { get; set; }
    public string assetId { get; set; }
    public int Score { get; set; }
    public M3TournamentStatus Status { get; set; }
    public int EndTournamentTime { get; set; }
    public int Position { get; set; }
    public M3TournamentReward[] rewards { get; set; }
    public bool IsExpired { get; set; }

    /// <summary>
    /// Copies each of Id, Score, Status, EndTournamentTime and Position only when it differs, and
    /// returns true if any of them changed. The DTO's type, league and leaderboardKey are not
    /// copied. SetRewards runs on every call, changed or not.
    /// </summary>
    public bool UpdateState(M3TournamentDTO state)
    {
        bool isChanged = false;
        if (Id != state.m3TourId)
        {
            Id = state.m3TourId;
            isChanged = true;
        }

        if (Score != state.score)
        {
            Score = state.score;
            isChanged = true;
        }

        if (Status != state.status)
        {
            Status = state.status;
            isChanged = true;
        }

        if (EndTournamentTime != state.endTime)
        {
            EndTournamentTime = state.endTime;
            // A new end time means a new run, so the expired flag is cleared here.
            IsExpired = false;
            isChanged = true;
        }

        if (Position != state.position)
        {
            Position = state.position;
            isChanged = true;
        }
        SetRewards();
        return isChanged;
    }

    public RewardsList GetRewardList()
    {
        var m3Reward = GetM3Reward();
        return m3Reward != null ? new RewardsList(m3Reward.rewards) : null;
    }

    public M3TournamentReward GetM3Reward()
    {
        return GetM3Reward(Position);
    }

    /// <summary>
    /// Scans the brackets in order and returns the first whose inclusive range holds the position.
    /// For example, with brackets 1–1 and 2–10, position 5 returns the second. It returns null when
    /// no table is loaded or no bracket matches.
    /// </summary>
    public M3TournamentReward GetM3Reward(int playerPosition)
    {
        if (rewards == null)
            return null;
        for (int i = 0; i < rewards.Length; i++)
        {
            var reward = rewards[i];
            if (playerPosition >= reward.minPosition && playerPosition <= reward.maxPosition)
                return reward;
        }
        return null;
    }

    /// <summary>
    /// Loads only while rewards is null, so once a table is set, later assetId changes have no
    /// effect. If assetId finds nothing, the fallback name is "Default" followed by the enum name
    /// of Type. If both lookups fail, rewards stays null and the next call tries again.
    /// </summary>
    public void SetRewards()
    {
        var tournamentRewardsListObj =
            MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<M3TournamentsRewards>(
                assetBundle: "settings", asset: assetId);
        if (rewards == null)
        {
            if (tournamentRewardsListObj == null)
            {
                tournamentRewardsListObj =
                    MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<M3TournamentsRewards>(
                        assetBundle: "settings", asset: "Default" + Type);
                if (tournamentRewardsListObj != null)
                {
                    rewards = tournamentRewardsListObj.rewards;
                }
            }
            else
            {
                rewards = tournamentRewardsListObj.rewards;
            }
        }
    }
}
