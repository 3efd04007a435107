/*
 * Calls a callback only when one is set, in the extension form: onDone.InvokeNullable() does what
 * EventHelper.SafeCall(onDone) does.
 */
using System;

public static class ActionExtensions
{
	public static void InvokeNullable(this Action action)
	{
		EventHelper.SafeCall(action);
	}

	public static void InvokeNullable(this UnityEngine.Events.UnityEvent unityEvent)
	{
		unityEvent?.Invoke();
	}

	public static void InvokeNullable<T>(this Action<T> action, T arg)
	{
		EventHelper.SafeCall(action, arg);
	}
}
