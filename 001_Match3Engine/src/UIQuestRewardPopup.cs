/*
 * A reward popup that shows a rewards list and plays its reward animation once, _animDelay seconds
 * after the window finishes opening. Closing kills the game window's reward animation and runs the
 * list's post actions.
 */
using Match3Engine;
using UnityEngine;

public class UIQuestRewardPopup : UIBaseWindow
{
    [SerializeField]
    private UIRouletteReward _reward;

    [SerializeField]
    private float _animDelay;

    private bool _rewardTaken;

    private float _lastOpenTime;

    public UIRouletteReward Reward { set => _reward = value; }

    public void SetData(RewardsList rl)
    {
        _reward.SetData(rl);
    }

    public void OpenWindow(RewardsList rewardsList)
    {
        base.OpenWindow();

        SetData(rewardsList);
        _rewardTaken = false;
        _lastOpenTime = Time.time;
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").RewardAnimation.KillRewardAnimation();
        _reward.CurrentRewardList.InvokeAllPostActions();

    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();

        if (CurrentState == WindowState.Opened)
        {
            // Captures the open time so that a delayed call from an earlier opening is skipped if
            // the window was reopened in the meantime.
            float lastOpenTime = _lastOpenTime;
            InvokeHelper.Invoke(() =>
            {
                if (lastOpenTime == _lastOpenTime) PlayRewardAnimation();
            }, _animDelay);
        }
    }

    public void PlayRewardAnimation()
    {
        // Ensures the animation plays only once per opening; OpenWindow clears the flag again.
        if (_rewardTaken) return;
        _rewardTaken = true;

        RewardAnimController anim = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").RewardAnimation;

        _reward.PlayRewardAnimation(anim, CloseWindow);
    }
}
