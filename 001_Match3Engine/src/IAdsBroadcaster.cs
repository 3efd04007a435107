/// <summary>
/// Adds checking for an ad and showing it to placement caching.
/// </summary>
public interface IAdsBroadcaster : IAdsPlacement
{
    bool IsAdAvailable();
    
    void ShowAdvertising();
}
