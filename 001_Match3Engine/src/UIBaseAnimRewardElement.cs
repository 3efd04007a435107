/*
 * Base for UI elements that play a reward animation through a RewardAnimController.
 */
using UnityEngine;

public abstract class UIBaseAnimRewardElement : MonoBehaviour
{
    public abstract void Play(BaseReward reward, RewardAnimController rewAnim, System.Action onComplete = null);
}
