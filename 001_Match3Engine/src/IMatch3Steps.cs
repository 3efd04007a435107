/// <summary>
/// Event-handler contract told when the match-3 step count changes, along with the current fails
/// count.
/// </summary>
public interface IMatch3Steps : IEventHandler
{
    void Match3StepsChanged(int value, int failsCount);
}
