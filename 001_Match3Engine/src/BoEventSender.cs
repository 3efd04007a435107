/*
 * Builds one named BackOffice event at a time and can echo it to the Unity log. AddParam calls
 * collect typed values into a shared CustomParams. Send dispatches them and then empties the maps,
 * so the same instance can build the next event.
 */
using BackOfficeSDK;
using UnityEngine;

public class BoEventSender : IAnalyticsCustomEventsSender
{
	private const string LOG_FORMAT_PARAM = "{0}:{1}\n";
	private const string LOG_FORMAT_EVENT = "[BackOffice Logs]: {0}:\n{1}";

	private bool _enableLogs;
	private CustomParams _boParams;

	private string _log = string.Empty;

	public BoEventSender(bool enableLogs)
	{
		_enableLogs = enableLogs;
	}

	public void AddParam(string key, int value)
	{
		// The params object is created on first use, so calling Send with no prior AddParam passes
		// null to BackOffice.SendEvent.
		if (_boParams == null)
		{
			_boParams = new CustomParams();
		}
		
		_boParams.PutInt(key, value);

		if (_enableLogs)
		{
			_log += string.Format(LOG_FORMAT_PARAM, key, value); 
		}
	}

	public void AddParam(string key, double value)
	{
		if (_boParams == null)
		{
			_boParams = new CustomParams();
		}

		_boParams.PutDouble(key, value);

		if (_enableLogs)
		{
			_log += string.Format(LOG_FORMAT_PARAM, key, value); 
		}
	}

	public void AddParam(string key, string value)
	{
		if (_boParams == null)
		{
			_boParams = new CustomParams();
		}		
		
		_boParams.PutString(key, value);
		
		if (_enableLogs)
		{
			_log += string.Format(LOG_FORMAT_PARAM, key, value); 
		}
	}

	public void Send(string eventName)
	{
		BackOffice.SendEvent(eventName, _boParams);

		// The maps are cleared and the object is kept, so the next event reuses it.
		if (_boParams != null)
		{
			_boParams.MapDouble.Clear();
			_boParams.MapLong.Clear();
			_boParams.MapString.Clear();
		}
		
		if (_enableLogs)
		{
			Debug.Log(string.Format(LOG_FORMAT_EVENT, eventName, _log));
			_log = string.Empty;
		}
	}
}
