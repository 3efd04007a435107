/*
 * Battle pass analytics part that reports reward packs as rewarded product movement under the
 * fixed source "events_BattlePass".
 */
using SpecialEvents.Analytics;
using Assets.Scripts.Cutscene;
using Object = System.Object;

namespace LaborDay
{
    [NodeGroup("LaborDay")]
    public class LaborDayAnalyticsPart : BattlePassAnalyticsPart
    {
        public override void TrackProductMovement(RewardProductEventData reward, int rewardIndex, bool paid)
        {
            // The index is 1-based; e.g. source "S", index 2 and paid source "P" give "S_3_P" when
            // paid and "S_3" otherwise.
            string triggerId = paid ? $"{_sourceId}_{rewardIndex + 1}_{_paidSourceId}" : $"{_sourceId}_{rewardIndex + 1}";
            ProductMovementSource triggerSource = new ProductMovementSource()
            {
                action = ProductAction.Rewarded, triggerId = triggerId,
                triggerSourceId = "events_BattlePass"
            };
            reward.pack.GetRewardList(false).TrackProductMovement(triggerSource);
        }
    }
}
