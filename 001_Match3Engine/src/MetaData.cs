/// <summary>
/// A purchase's details for the server's session events: the price and currency the store showed
/// and the transaction's ids, ours and the store's.
/// </summary>
public class MetaData
{
	public string localizedPrice;
	public string currencyCode;
	public string internalTxnId;
	public string externalTxnId;
}
