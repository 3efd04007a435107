/// <summary>
/// Pairs a currency name with an amount.
/// </summary>
public class CurrencyParams
{
	public int amount;
	public string currencyName;
}
