/*
 * Shows the icon only when the base rules allow it and the event's reward part is missing or not
 * yet completed.
 */
using UnityEngine;
using Zenject;


public class RewardIconPart : IconPart
{
    // ----------------------------------------------
    // PUBLIC METHODS
    // ----------------------------------------------

    public override bool IsIconVisible()
    {
        if (!base.IsIconVisible()) {
            return false;
        }

        var rewardPart = EventItem.GetPart<RewardPart>();
        return rewardPart == null || !rewardPart.IsCompleted();
    }
}
