/*
 * GameController's calendar of the special events (Calendar): made at the start as one of its units.
 */
public partial class GameController
{
	public CalendarController Calendar { get; private set; }

	partial void CreateCalendarParts()
	{
		Calendar = new CalendarController();
		_units.Add(Calendar);
	}
}
