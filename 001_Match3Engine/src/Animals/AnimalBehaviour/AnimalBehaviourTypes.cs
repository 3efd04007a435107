/*
 * Animal behaviour enums: idle or fly waypoint kinds, and states for seeking a waypoint, sitting,
 * and flying.
 */
namespace Animals.AnimalBehaviour
{
    public enum FlyingWaypointType
    {
        Idle = 0,
        Fly = 1,
    }

    public enum State
    {
        LookingForWayPoint = 0,
        SittingIdle = 1,
        FlyingToIdle = 2,
        FlyingToDie = 3,
    }
}
