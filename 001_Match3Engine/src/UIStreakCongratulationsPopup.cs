/// <summary>
/// Streak popup that hides the game window's top elements while open and restores them on close.
/// Init fills every roulette reward element from the streak part's reward list and skips them all
/// when that list is null.
/// </summary>
public class UIStreakCongratulationsPopup : UIStreakPopup
{
	[UnityEngine.SerializeField]
	private UIBaseRouletteRewardElement[] _elements;

	public override void OpenWindow()
	{
		base.OpenWindow();
		UIMainController.Instance.GetWindow<UIGameWindow>(UIWindowType.GameUI.ToString()).HideTopElements(UIAnimationMode.Default);
	}

	public override void CloseWindow()
	{
		base.CloseWindow();
		UIMainController.Instance.GetWindow<UIGameWindow>(UIWindowType.GameUI.ToString()).ShowTopElements();
	}

	public override void Init(SpecialEventItem specialEvent)
	{
		base.Init(specialEvent);

		RewardsList rewards = _streakEventPart.GetRewardList();

		if (rewards != null)
		{
			foreach (UIBaseRouletteRewardElement element in _elements)
			{
				element.SetData(rewards);
			}
		}
	}
}
