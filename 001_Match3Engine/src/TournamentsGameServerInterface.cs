/// <summary>
/// Tournament interface that adds no requests beyond its base, built around the given API.
/// </summary>
public class TournamentsGameServerInterface : BaseGameServerInterface
{
    public TournamentsGameServerInterface(GameServerAPI api) : base(api) {}
}
