/*
 * A special event's starter: the part that tells whether the event may be launched now (CanRun: its
 * conditions pass, SpecialEventItem.PassConditions) and for how many seconds a launch runs
 * (launchEventDuration).
 */
public class StarterPart : EventPart
{
	public int launchEventDuration;

	public override void OnInit()
	{
	}

	public virtual bool CanRun()
	{
		return EventItem.PassConditions();
	}
}
