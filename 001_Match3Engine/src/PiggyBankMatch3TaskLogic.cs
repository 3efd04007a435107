/*
 * The piggy bank's part in the match-3 levels: each level won while the piggy bank runs puts its
 * coins (CoinsReward, times the active buy part's multiplier) into the piggy bank, up to its top.
 * The level's end reaches it as the game's LevelCompleted event.
 */
using UnityEngine;

public class PiggyBankMatch3TaskLogic : Match3TaskLogicEventPart
{
	[SerializeField]
	private int _coinsReward;

	public int CoinsReward
	{
		get { return _coinsReward; }
	}

	public override void OnInit()
	{
	}

	public override void OnGameEvent(GameEventArgs args)
	{
		if (args.eventType != GameEventType.LevelCompleted || !IsEnabled())
		{
			return;
		}
		PiggyBankEventItem piggyBank = (PiggyBankEventItem)EventItem;
		PiggyBankBuyIapEventPart part = piggyBank.GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);
		piggyBank.Balance += _coinsReward * (part != null ? part.Multipler : 1);
		UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.PiggyBankCoinsUpdated });
	}
}
