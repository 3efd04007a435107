/*
 * Reward box window for an event reward. On open it fills the reward view and takes the reward at
 * once. After the window reaches Opened and _animDelay passes, it plays the reward animation,
 * which closes the window when done, and closing runs the reward list's post actions.
 */
using Match3Engine;
using UnityEngine;

public class UIRewardForNLevelsWindow : UISpecialEventWindow
{
    [SerializeField]
    protected UIRouletteReward _reward;
    [SerializeField]
    protected Animator _animator;
    [SerializeField]
    private float _animDelay;

    /// <summary>
    /// Limits PlayRewardAnimation to one run per InitReward.
    /// </summary>
    protected bool _rewardTaken;

    public UIRouletteReward Reward
    {
        set
        {
            _reward = value;
        }
    }

    public override void OpenWindow(SpecialEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        base.OpenWindow(specialEvent);

        InitReward();
    }

    public virtual void InitReward()
    {
        RewardEventPart part = _specialEvent.GetPart<RewardEventPart>();
        _reward.SetData(part.GetRewardsList());
        // The reward is taken as soon as the window opens, before any animation plays.
        part.TakeReward();
        _animator.Play("OpenBox");
        _rewardTaken = false;
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        _reward.CurrentRewardList.InvokeAllPostActions();
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();
        if (CurrentState == WindowState.Opened)
        {
            // The delay counts from the Opened state, not from OpenWindow.
            InvokeHelper.Invoke(() => { PlayRewardAnimation(); }, _animDelay);
        }
    }

    public void PlayRewardAnimation()
    {
        if (_rewardTaken)
        {
            return;
        }
        _rewardTaken = true;
        _reward.PlayRewardAnimation(MonoSingleton<RewardAnimController>.Instance, CloseWindow);    
    }
}
