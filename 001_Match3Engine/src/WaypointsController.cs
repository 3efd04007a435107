/*
 * The garden's waypoints as GameController hands them out (GameController.WayPoints).
 */
public class WaypointsController
{
	public IWaypointSystem WaypointSystem { get; private set; }

	public WaypointsController()
	{
		WaypointSystem = new WaypointSystem();
	}
}
