/*
 * The daily bonus popup's list of day cards (DailyBonusDialog.container): UpdateContainer makes a card
 * for each day of the daily bonus data, unlocked up to the current day, with the day's rewards; a card's
 * button takes its day's reward (DailyBonusController.GetDailyBonusReward). The cards are handed to the
 * controller as they are made and taken back when the list is cleared.
 */
public class UIDailyBonusContainer : UIContainer<UIDailyBonusElement, DailyBonusElement>
{
	protected override string GetKey(DailyBonusElement origin)
	{
		return origin.dayId.ToString();
	}

	public override void UpdateContainer()
	{
		ClearAllItems();
		DailyBonusController dailyBonus = MonoSingleton<GameController>.Instance.DailyBonus;
		foreach (DailyReward reward in dailyBonus.Data.Rewards)
		{
			UIDailyBonusElement element = Add(new DailyBonusElement { dayId = reward.dayId });
			element.Init(reward.dayId <= dailyBonus.CurrentDay, reward.dayId, reward);
			element.SetReward(reward.rewards);
			element.button.onClick.AddListener(() => dailyBonus.GetDailyBonusReward(element));
			dailyBonus.AddElement(element);
		}
		base.UpdateContainer();
	}

	public void ClearAllItems()
	{
		Clear();
		MonoSingleton<GameController>.Instance.DailyBonus.ClearElements();
	}
}
