/*
 * Picks the first booster, infinite-lives or single-life-refill reward from the list; with none,
 * the slot is hidden.
 */
using System.Linq;

public class UIRouletteBoostersRewardElement : UIBaseRouletteRewardElement
{
    public override BaseReward GetRewardFromRewardList(RewardsList rl)
    {
        return
            rl.Rewards
            .FirstOrDefault(
            x => x is BoosterReward
            || x is InfiniteLivesReward
            || x is OneLiveRefillReward);
    }
}
