/// <summary>
/// Receives analytics calls for Halloween character selection and prize receipt with cost.
/// </summary>
public interface IHalloweenAnalytics : IEventHandler {
    void OnHalloweenCharacterSelected(string characterName, bool isAuto);
    void OnHalloweenPrizeReceived(string prizeId, int cost);
}
