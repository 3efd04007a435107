/*
 * Hides the event icon once the last claimed gift level reaches the event's final level. Otherwise
 * the base visibility rule applies.
 */
namespace PatrickEvent
{
    public class PatrickEventIcon : IconPart
    {
        public override bool IsIconVisible()
        {
            var rewardPart = EventItem.GetPart<RewardPart>();
            if (rewardPart.LastLevelGift >= rewardPart.GetLastEventLevel())
            {
                return false;
            }
            return base.IsIconVisible();
        }
    }
}
