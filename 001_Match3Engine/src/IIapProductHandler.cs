/// <summary>
/// Receives a product's transaction status changes and completed purchases, with the sandbox flag.
/// </summary>
public interface IIapProductHandler 
{
	void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result);
	void OnProductPurchased(IIapProduct iapProduct, bool sandbox);
}
