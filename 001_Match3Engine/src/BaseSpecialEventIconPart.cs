/*
 * The icon of a special event of a known type (T): it keeps its event as T (_eventItem), and a click
 * on it opens, at once, the dialog that GetDialogName names (by default the one the event names for
 * its state, SpecialEventItem.GetDialogName), with the event.
 */
public class BaseSpecialEventIconPart<T> : IconPart where T : SpecialEventItem
{
	protected T _eventItem;

	public override void OnInit()
	{
		base.OnInit();
		_eventItem = EventItem as T;
	}

	protected virtual string GetDialogName()
	{
		return _eventItem.GetDialogName();
	}

	protected override void OpenEventPopup()
	{
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(GetDialogName(), null, _eventItem);
	}
}
