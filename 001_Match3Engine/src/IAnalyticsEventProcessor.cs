/// <summary>
/// Turns data of any type, plus extra arguments, into an event through a sender.
/// </summary>
public interface IAnalyticsEventProcessor 
{
	void ProcessEvent<T>(IAnalyticsCustomEventsSender sender, T data, params object[] additionalData);
}
