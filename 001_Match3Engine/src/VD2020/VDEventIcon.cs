/*
 * Shows the event icon only when all of these hold: the quest condition is met and the start time,
 * if set, has passed. Not every reward may be received yet. Server settings and the bundle must be
 * loaded, and the event must not have ended.
 */
using Assets.Scripts.Cutscene;

using UnityEngine;

namespace VD2020
{
    [NodeGroup("VD2020")]
    public class VDEventIcon : IconPart
    {
        [SerializeField] CompleteQuestConditionNode _questCondition;

        public override bool IsIconVisible()
        {
            _questCondition.Update();
            if (!_questCondition.GetState())
            {
                return false;
            }

            if (EventItem.StartDate > 0 && DateTimeUtils.GetCurrentTime() < EventItem.StartDate)
                return false;

            var vdEvent = EventItem as VDEventItem;
            if (vdEvent != null && vdEvent.IsAllRewardsRecieved())
                return false;

            return EventItem.ServerSettingsLoaded && EventItem.IsBundleLoaded() && !EventItem.IsEventEnd();
        }
    }
}
