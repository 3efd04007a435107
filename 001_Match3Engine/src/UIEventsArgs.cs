/// <summary>
/// Base event arguments holding the event type; other argument classes derive from it.
/// </summary>
public class UIEventsArgs
{
	public UIEventType eventType;
}
