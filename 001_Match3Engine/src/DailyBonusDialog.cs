/*
 * Runs the daily bonus popup. Opening hides the game window's bottom elements, refreshes the
 * reward cards and asks the FUE system for the daily bonus conditions. Closing finds the current
 * day's card, then plays each reward's animation and post-action. It then restores the bottom
 * elements and clears the cards.
 */
using System.Linq;
using Assets.Scripts.Core;

[System.Obsolete]
public class DailyBonusDialog : BaseDialog
{
	public UIDailyBonusContainer container;

	public bool canTryShowInfinityLifesFUE;

	protected override void OnOpen(params object[] param)
	{
		(UIMainController.Instance.GetWindow<UIGameWindow>("GameUI") as UIGameWindow).HideBottomElements();

		DailyBonusData data = MonoSingleton<GameController>.Instance.DailyBonus.Data;

		container.UpdateContainer();

		MonoSingleton<GameController>.Instance.FUE.TryShowFUEConditionsByName("dc_daily_bonus");
	}

	public override void Close()
	{
		base.Close();

		// Matches a card's dayId against the stored days counter, giving null when no card
		// matches.
		UIDailyBonusElement uIDailyBonusElement = container.GetAllItems().Values.FirstOrDefault((UIDailyBonusElement x) => x.Origin.dayId == MonoSingleton<StorageController>.Instance.DailyBonus.DaysCounter);

		// After the last day's reward the days start again from none, so no card is the current day's.
		UIRewardItem[] componentsInChildren = uIDailyBonusElement != null ? uIDailyBonusElement.rewardsRoot.GetComponentsInChildren<UIRewardItem>() : new UIRewardItem[0];

		bool isBooster = false;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].rewardReference is BoosterReward)
			{
				isBooster = true;
			}

			MonoSingleton<GameController>.Instance.DailyBonus.PlayRewardAnimation(componentsInChildren[i]);
			componentsInChildren[i].rewardReference.DoPostAction();
		}

		// Without a booster, the cleanup waits 0.5 seconds. With one, it runs at once.
		if (!isBooster)
			InvokeHelper.Invoke(()=> ClosePopUp(), 0.5f);
		else
			ClosePopUp();
	}

	private void ClosePopUp()
	{
		var uiGameWindow = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
		uiGameWindow.ShowBottomElements();
		container.ClearAllItems();
	}

	/// <summary>
	/// Only InfiniteLives sets the flag. Other types leave it unchanged.
	/// </summary>
	public void CheckForShowingFUEs(RewardType rewardType)
	{
		if (rewardType == RewardType.InfiniteLives)
		{
			canTryShowInfinityLifesFUE = true;
		}
	}
}
