/*
 * Reward part of a subscription event that holds a configured reward type and count. ReceiveReward
 * creates that reward, grants it, and logs it as a rewarded product movement whose trigger marks
 * trial subscriptions.
 */
using UnityEngine;
using Assets.Scripts.Cutscene;

[NodeGroup("Subscription")]
public class SubscriptionsRewardPart : EventPart, ISubscriptionsRewardPart
{
    [SerializeField] protected SubscriptionRewardType _rewardPartType;
    [SerializeField] protected RewardType _rewardType;
    [SerializeField] protected int _count;
    
    protected SubscriptionEvent _eventItem = null;

    [SerializeField] protected bool _isEveryDayReward = true;
    [SerializeField] protected string _trialSourceID = "trial";

    public int GetCount()
    {
        return _count;
    }

    public RewardType GetRewardType()
    {
        return _rewardType;
    }

    public SubscriptionRewardType GetRewardPartType()
    {
        return _rewardPartType;
    }

    public override void OnInit()
    {
        // OnInit must run before ReceiveReward, which reads the event's trial flag.
        _eventItem = EventItem as SubscriptionEvent;
    }

    public bool IsEveryDayReward()
    {
        return _isEveryDayReward;
    }

    public void ReceiveReward()
    {
        var reward = BaseReward.CreateRewardByType(GetRewardType(), GetCount());
        
        reward.ReceiveReward(new RecieveRewardData());

        // With the default source id the trigger is subscriptions, or subscriptions_trial during a
        // trial.
        string trigger = !_eventItem.IsTrial ? "subscriptions" : "subscriptions" + "_" + _trialSourceID;
        reward.TrackProductMovement(new ProductMovementSource()
        {
            action = ProductAction.Rewarded,
            triggerId = trigger,
            triggerSourceId = "location"
        });
    }
}
