/*
 * SpecialEventsController's event windows: when a window opens (its key in the parameters), the
 * first of the started and available events, by priority, whose window part belongs in that window
 * shows its window there; the caller gets that part to close it. The events' dialogs meant for that
 * window (UIEventPart, its key as the destination) open over it.
 */
using System.Collections.Generic;
using System.Linq;

public partial class SpecialEventsController
{
	public WindowEventPart TryShowSpecialEventWindow(UISpecialEventParams parameters)
	{
		IEnumerable<EventItem> available = _items.Where(x => x.Started && x.IsAvailable()).OrderByDescending(x => x.priority);
		foreach (SpecialEventItem item in available.OfType<SpecialEventItem>())
		{
			foreach (UIEventPart part in item.GetParts<UIEventPart>().Where(x => x.destinationWindow != null && x.destinationWindow.Active && x.destinationWindow.AutoOpen && x.destinationWindow.WindowId == parameters.invokerKey))
			{
				part.OpenDialog();
			}
		}
		foreach (SpecialEventItem item in available.OfType<SpecialEventItem>())
		{
			WindowEventPart part = item.GetPart<WindowEventPart>(x => x.IsInvokedBy(parameters.invokerKey));
			if (part != null && part.TryShowWindow(parameters))
			{
				return part;
			}
		}
		return null;
	}
}
