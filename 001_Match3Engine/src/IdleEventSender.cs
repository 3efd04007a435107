/*
 * A custom events sender that does nothing: every parameter and every send call is discarded.
 */
using DevToDev.Analytics;

public class IdleEventSender : IAnalyticsCustomEventsSender
{
    public void AddParam(string key, int value)
    {
    }

    public void AddParam(string key, double value)
    {
    }

    public void AddParam(string key, string value)
    {
    }

    public void Send(string eventName)
    {
    }
}
