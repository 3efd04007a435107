/// <summary>
/// Soft currency kinds in the global namespace, where Coins is the default value.
/// </summary>
public enum SoftCurrencyType
{
    Coins,
    Keys,
    CrossCurrency
}
