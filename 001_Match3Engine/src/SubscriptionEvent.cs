/*
 * The subscription's special event: it runs while a subscription is purchased (SubscriptionMainManager)
 * and the game server lists it. Each day that it runs, its reward dialog (popupName,
 * SubscriptionRewardDialog) opens once, by itself (auto), in the garden's queue and gives its reward
 * parts' rewards (ISubscriptionsRewardPart). The day of the last reward is kept in the event's save (progress: the
 * day's number by the game's clock). IsTrial: the event of a trial's subscription.
 */
using Core.GameSubscription;
using UnityEngine;

public class SubscriptionEvent : SpecialEventItem
{
	private const int SECONDS_IN_DAY = 86400;

	[SerializeField]
	private bool _isTrial;

	private int _rewardDay;

	public bool IsTrial
	{
		get { return _isTrial; }
	}

	public override bool IsAvailable()
	{
		return base.IsAvailable() && SubscriptionMainManager.Instance.SubscriptionPurchased();
	}

	protected override void OnStartEvent()
	{
		base.OnStartEvent();
		ShowDailyReward();
	}

	public override void UpdateEvent()
	{
		base.UpdateEvent();
		ShowDailyReward();
	}

	private void ShowDailyReward()
	{
		int today = DateTimeUtils.GetCurrentTime() / SECONDS_IN_DAY;
		if (_rewardDay == today)
		{
			return;
		}
		_rewardDay = today;
		ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(popupName, null, this, new UISpecialEventParams { auto = true });
	}

	public override void ApplyData(SpecialEventSaveItem eventItem)
	{
		base.ApplyData(eventItem);
		_rewardDay = eventItem.progress;
	}

	public override void UpdateData(SpecialEventSaveItem eventItem)
	{
		base.UpdateData(eventItem);
		eventItem.progress = _rewardDay;
	}
}
