/*
 * Collects typed parameters, then sends them under an event name.
 */
#pragma warning disable 0649

public interface IAnalyticsCustomEventsSender
{
	void AddParam(string key, string value);
	void AddParam(string key, double value);
	void AddParam(string key, int value);
	void Send(string eventName);
}
