/*
 * Gathers custom event parameters for the DevToDev SDK and sends them with the next event. Any
 * AddParam overload lazily creates the parameter set, and Send consumes it. Send clears the set
 * even when the filter suppresses sending, so parameters never carry over into a later event.
 */
using DevToDev;

public class DtdEventSender : IAnalyticsCustomEventsSender
{
	private CustomEventParams _devToDevParams;

	public void AddParam(string key, int value)
	{
		if (_devToDevParams == null)
		{
			_devToDevParams = new CustomEventParams();
		}
		_devToDevParams.AddParam(key, value);
	}

	public void AddParam(string key, double value)
	{
		if (_devToDevParams == null)
		{
			_devToDevParams = new CustomEventParams();
		}
		_devToDevParams.AddParam(key, value);
	}

	public void AddParam(string key, string value)
	{
		if (_devToDevParams == null)
		{
			_devToDevParams = new CustomEventParams();
		}
		_devToDevParams.AddParam(key, value);
	}

	/// <summary>
	/// The interface call forwards with the default None filter, so it always reaches DevToDev.
	/// </summary>
	void IAnalyticsCustomEventsSender.Send(string eventName)
	{
		Send(eventName);
	}

	public void Send(string eventName, AnalyticsSenderFilter filter = AnalyticsSenderFilter.None)
	{
		if (_devToDevParams != null)
		{
			if (filter != AnalyticsSenderFilter.IgnoreDevToDev)
			{
				DevToDev.Analytics.DTDAnalytics.CustomEvent(eventName, _devToDevParams);
			}
			// Cleared outside the filter check, so a suppressed event still drops its parameters.
			_devToDevParams = null;
		}
		else
		{
			if (filter != AnalyticsSenderFilter.IgnoreDevToDev)
			{
				DevToDev.Analytics.DTDAnalytics.CustomEvent(eventName);
			}
		}
	}
}
