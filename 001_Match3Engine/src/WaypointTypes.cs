/// <summary>
/// Waypoint method and type choices, where ExactPosition and Default are zero.
/// </summary>
public enum WaypointMethod
{
    ExactPosition,
    ClosestWaypoint
}

public enum WaypointType
{
    Default,
    Teleport
}
