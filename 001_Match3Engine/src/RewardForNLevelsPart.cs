/*
 * A special event's chest for a number of match-3 levels won while it runs (levelCount): the levels
 * won count up in Progress (kept in the event's save) until the chest is won; its rewards are those
 * of RewardEventPart. CheckProgress tells whether the chest is still to be won; the popup action of
 * the event's windows opens the event's popup once the chest waits to be taken.
 */
public class RewardForNLevelsPart : RewardEventPart, IPopupActionHanlder
{
	public int levelCount;

	public int Progress { get; private set; }

	public bool CheckProgress()
	{
		return !RewardTaken && Progress < levelCount;
	}

	public void OnPopupAction()
	{
		if (!RewardTaken && Progress >= levelCount)
		{
			EventItem.ShowPopupImmediately();
		}
	}

	public override void OnGameEvent(GameEventArgs args)
	{
		if (args.eventType == GameEventType.LevelCompleted && Progress < levelCount && EventItem.Started && EventItem.IsAvailable())
		{
			Progress++;
		}
	}

	public override void ResetEvent()
	{
		base.ResetEvent();
		Progress = 0;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		base.UpdateData(specialEventSaveItem);
		specialEventSaveItem.progress = Progress;
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		base.ApplyData(specialEventSaveItem);
		Progress = specialEventSaveItem.progress;
	}
}
