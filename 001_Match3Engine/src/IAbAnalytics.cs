/// <summary>
/// Event handler that records the player's current and previous A/B group names.
/// </summary>
internal interface IAbAnalytics : IEventHandler
{
    void SetAbGroup(string groupName);
    void SetAbGroupPrevious(string groupName);
}
