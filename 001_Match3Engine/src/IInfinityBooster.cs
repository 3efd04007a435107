/// <summary>
/// Event hook that asks the infinity booster state to refresh.
/// </summary>
public interface IInfinityBooster : IEventHandler
{
    void UpdateInfinityBoost();
}
