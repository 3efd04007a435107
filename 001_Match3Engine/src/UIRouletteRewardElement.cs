/*
 * Shows the first reward whose UI prefab name equals the configured _rewardName; with no match,
 * the slot is hidden.
 */
using System.Linq;
using UnityEngine;

public class UIRouletteRewardElement : UIBaseRouletteRewardElement
{
    [SerializeField] private string _rewardName;

    public override BaseReward GetRewardFromRewardList(RewardsList rl)
    {
        return rl.Rewards.FirstOrDefault(x => _rewardName.Equals(x.GetUIPrefabName()));
    }
}
