/// <summary>
/// An ad unit at one location: time left, reward and coins, availability, broadcaster, and handling
/// of a view.
/// </summary>
public interface IAdUnit
{
    AdLocation Location { get; }

    int GetTimeLeft();
    BaseReward GetReward();
    int GetCoinsAmount();

    void ReceiveReward();

    bool IsAvailable();
    bool IsWaiting();

    IAdsBroadcaster GetBroadcaster();
    void ProcessView();
}
