/*
 * GameController's special events (SpecialEventsController): made at the start as one of its units.
 */
public partial class GameController
{
	public SpecialEventsController SpecialEvents { get; private set; }

	partial void CreateSpecialEvents()
	{
		SpecialEvents = new SpecialEventsController();
		_units.Add(SpecialEvents);
	}
}
