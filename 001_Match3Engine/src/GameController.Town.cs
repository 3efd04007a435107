/*
 * GameController's town parts: the garden's buildings (Locations) and waypoints (WayPoints), made at
 * the start.
 */
public partial class GameController
{
	public LocationsController Locations { get; private set; }

	public WaypointsController WayPoints { get; private set; }

	partial void CreateTownParts()
	{
		Locations = new LocationsController();
		WayPoints = new WaypointsController();
	}
}
