/*
 * A special event played in match-3 levels of its own: the levels' type and promo type (match3Data),
 * the name of the mechanics settings that its levels add (mechanicsSettingsSO) and the player's
 * progress, the number of the level to play next, kept in the event's save. A won level of the
 * event's own (its type and promo type: IsOwnLevel) moves the progress on (UpdateFromLevel); Load
 * takes it from an older save.
 */
using Match3Engine;

public class LevelEventPart : EventPart
{
	public AdditionalMatch3Data match3Data;

	public string mechanicsSettingsSO;

	public int Progress { get; protected set; }

	public override void OnInit()
	{
	}

	public override void OnGameEvent(GameEventArgs args)
	{
		if (args.eventType == GameEventType.LevelCompleted && IsOwnLevel())
		{
			UpdateFromLevel(true);
		}
	}

	public bool IsOwnLevel()
	{
		return match3Data != null && LevelLoadController.Match3Type == match3Data.type && LevelLoadController.PromoType == match3Data.promoType;
	}

	protected virtual void UpdateFromLevel(bool win)
	{
		if (win)
		{
			Progress++;
		}
	}

	public virtual void Load(EventData.SEvent sEvent)
	{
		Progress = sEvent.progress;
	}

	public override void ResetEvent()
	{
		Progress = 0;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.progress = Progress;
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		Progress = specialEventSaveItem.progress;
	}
}
