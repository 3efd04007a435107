/// <summary>
/// Piggy bank analytics: show and purchase events, each flagged as automatic or not.
/// </summary>
public interface IPiggyBankAnalytics : IEventHandler
{
    void OnPiggyBankShow(PiggyBankEventItem eventItem, bool isAuto);
    void OnPiggyBankPurchase(IIapProduct product, TXN_RESULT result, PiggyBankEventItem eventItem, bool isAuto);
}
