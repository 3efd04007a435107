/// <summary>
/// An in-app product: keys, USD price, store price and currency, a handler, transaction status and
/// consumption.
/// </summary>
public interface IIapProduct
{
	string Key { get; }
	string HistoryKey { get; }
	float PriceUsd { get; }

	bool IsProductInitialized();
	string GetPrice();
	string GetCurrency();

	void SetHandler(IIapProductHandler handler);

	void ChangeTxnStatus(TXN_RESULT result);
	void Consume(bool sandbox);
}
