/// <summary>
/// Pairs an animated UI reward element with the reward it shows.
/// </summary>
public struct RewardAnimationData
{
    public UIBaseAnimRewardElement uiElement;
    public BaseReward reward;
}
