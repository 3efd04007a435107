/*
 * Popup that animates the rewards passed to Init. Once the window reaches the Opened state, the
 * animation is scheduled with zero delay and gets CloseWindow as its completion callback. Closing
 * then runs the reward list's post actions.
 */
using UnityEngine;

public class UIReceivePurchaseAnimationWindow : UIPopupWindow
{
	[SerializeField]
	UIRouletteReward   _reward;

	public UIRouletteReward Reward
	{
		set { _reward = value; }
	}

	public void Init( RewardsList rewardsList )
	{
		_reward.SetData(rewardsList);
	}

    public override void OpenWindow()
    {
        BringToTheForeground();
        base.OpenWindow();
    }

	public override void CloseWindow()
    {
        base.CloseWindow();
        // Post actions run only after the base window has closed.
        _reward.CurrentRewardList.InvokeAllPostActions();
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();
        if( CurrentState == WindowState.Opened )
        InvokeHelper.Invoke( PlayRewardAnimation, 0f );
    }

    private void PlayRewardAnimation()
    {
        RewardAnimController rewardAnimController = UIMainController.Instance.GetWindow<UIGameWindow>( "GameUI" ).RewardAnimation;
		_reward.PlayRewardAnimation( rewardAnimController, CloseWindow );
    }
}
