/// <summary>
/// Event handler asked to use an unlimited booster of a given type for a duration.
/// </summary>
public interface IInfinityBoosterHandler : IEventHandler
{
    void UseUnlimitedBooster(BoosterType type, int duration);
}
