/*
 * Picks the first booster or infinite-lives reward from a reward list, or null when neither is
 * present.
 */
using Match3Engine;
using System.Linq;
using TMPro;
using UnityEngine;

public class UIBoostersRewardElement : UIBaseRouletteRewardElement
{
    public override BaseReward GetRewardFromRewardList(RewardsList rl)
    {
        return rl.Rewards.FirstOrDefault(x => x is BoosterReward || x is InfiniteLivesReward);
    }
}
