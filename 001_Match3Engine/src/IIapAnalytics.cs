/// <summary>
/// Analytics hooks before and after a product is consumed; the after hook also receives the sandbox
/// flag.
/// </summary>
public interface IIapAnalytics : IEventHandler
{
	void BeforeConsume(IIapProduct iapProduct);
	void AfterConsume(IIapProduct iapProduct, bool sandbox);
}
