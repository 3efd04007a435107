/// <summary>
/// Event hook that is told how many coins a booster purchase spent.
/// </summary>
public interface IBoostersEventHandler : IEventHandler
{
    void OnBuyBooster(int coinsSpent);
}
