/*
 * GameController's town parts: the garden's buildings (Locations), made at the start.
 */
public partial class GameController
{
	public LocationsController Locations { get; private set; }

	partial void CreateTownParts()
	{
		Locations = new LocationsController();
	}
}
