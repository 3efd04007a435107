/*
 * Reward element that plays the reward animation from its startPosition transform and passes
 * onComplete through.
 */
using UnityEngine;

public class UIAnimRewardElement : UIBaseAnimRewardElement
{
    public RectTransform startPosition;
    
    public override void Play(BaseReward reward, RewardAnimController rewAnim, System.Action onComplete = null)
    {
        rewAnim.PlayRewardAnimation(reward, startPosition, null, onComplete);
    }
}
