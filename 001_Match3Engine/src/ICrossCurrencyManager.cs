/// <summary>
/// Manages every currency by its CrossCurrency id: it reads, adds, takes, tries to spend and
/// toggles each one, and hands out the separate coin, key and frendies managers.
/// </summary>
public interface ICrossCurrencyManager : IBaseManager
{
    int GetCurrency(CrossCurrency crossCurrency);
    void AddCurrency(CrossCurrency crossCurrency, int value);
    void TakeCurrency(CrossCurrency crossCurrency, int value);
    void SetActiveCurrency(CrossCurrency currencyType, bool status);
    bool IsAvaliable(CrossCurrency currencyType);
    /// <summary>
    /// Unlike TakeCurrency, which returns nothing, this returns a bool for the caller to check.
    /// </summary>
    bool TrySpentCurrency(CrossCurrency currencyType, int value);

    ICoins FindForCoins();
    IKeys FindForKeys();
    IFriendly FindForFriendly();
}
