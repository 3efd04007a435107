/// <summary>
/// Forwards every AddParam and Send call to each child sender, in the order passed to the
/// constructor, so all children receive the same parameters and event. If a child throws, the
/// children after it are skipped for that call. With no children, every call does nothing.
/// </summary>
public class CompositeEventSender : IAnalyticsCustomEventsSender
{
    /// <summary>
    /// Последовательность отправки событий влияет на их порядок на фоне: первый переданный
    /// должен стоять первым.
    /// </summary>
	public CompositeEventSender(params IAnalyticsCustomEventsSender[] children)
	{
		_children = children;
	}

    public void AddParam(string key, int value)
    {
        foreach (var child in _children)
            child.AddParam(key, value);
    }

    public void AddParam(string key, double value)
    {
        foreach (var child in _children)
            child.AddParam(key, value);
    }

    public void AddParam(string key, string value)
    {
        foreach (var child in _children)
            child.AddParam(key, value);
    }

    public void Send(string eventName)
    {
        foreach (var child in _children)
            child.Send(eventName);
    }

    private IAnalyticsCustomEventsSender[] _children;
}
