/*
 * Turns an analytics DTO into one event through a sender: the event is named by the class's
 * AnalyticsEventName attribute, and each field (its own or inherited) that carries an
 * AnalyticsParameterName attribute becomes a parameter of that name. Whole numbers and flags go as
 * ints (a flag as 1 or 0), fractions as doubles, enums and strings as strings (a missing string as
 * "none"). An array or list field gives one parameter per element, its name formatted with the
 * element's number counted from 1 (e.g. "segment_{0}" -> segment_1, segment_2, ...). The extra
 * arguments, when given, are added as name and value pairs after the fields.
 */
using System;
using System.Collections;
using System.Reflection;

public class AnalyticsEventProcessor : IAnalyticsEventProcessor
{
	public void ProcessEvent<T>(IAnalyticsCustomEventsSender sender, T data, params object[] additionalData)
	{
		AnalyticsEventNameAttribute eventName = GetEventName(data.GetType());
		if (eventName == null)
		{
			UnityEngine.Debug.LogError("Analytics: " + data.GetType().Name + " has no event name");
			return;
		}

		foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			AnalyticsParameterNameAttribute parameter = field.GetCustomAttribute<AnalyticsParameterNameAttribute>(true);
			if (parameter == null)
			{
				continue;
			}

			object value = field.GetValue(data);
			if (value is IList && !(value is string))
			{
				IList list = (IList)value;
				for (int i = 0; i < list.Count; i++)
				{
					AddParam(sender, string.Format(parameter.name, i + 1), list[i]);
				}
			}
			else
			{
				AddParam(sender, parameter.name, value);
			}
		}

		if (additionalData != null)
		{
			for (int i = 0; i + 1 < additionalData.Length; i += 2)
			{
				AddParam(sender, Convert.ToString(additionalData[i]), additionalData[i + 1]);
			}
		}

		sender.Send(eventName.name);
	}

	public static AnalyticsEventNameAttribute GetEventName(Type type)
	{
		return type.GetCustomAttribute<AnalyticsEventNameAttribute>(true);
	}

	private static void AddParam(IAnalyticsCustomEventsSender sender, string key, object value)
	{
		if (value == null || value is string)
		{
			sender.AddParam(key, (string)value ?? AnalyticsConstants.PARAM_NONE);
		}
		else if (value is bool)
		{
			sender.AddParam(key, (bool)value ? 1 : 0);
		}
		else if (value is float || value is double || value is decimal)
		{
			sender.AddParam(key, Convert.ToDouble(value));
		}
		else if (value is Enum)
		{
			sender.AddParam(key, value.ToString());
		}
		else if (value is IConvertible)
		{
			sender.AddParam(key, Convert.ToInt32(value));
		}
		else
		{
			sender.AddParam(key, value.ToString());
		}
	}
}
