/*
 * Calls a delegate (or a UnityEvent) only when it is set, so that callers can pass optional callbacks
 * on without a null check of their own.
 */
using System;
using UnityEngine.Events;

public static class EventHelper
{
	public static void SafeCall(this Action action)
	{
		if (action != null)
		{
			action();
		}
	}

	public static void SafeCall(this UnityAction action)
	{
		if (action != null)
		{
			action();
		}
	}

	public static void SafeCall<T>(this UnityAction<T> action, T arg)
	{
		if (action != null)
		{
			action(arg);
		}
	}

	public static void SafeCall<T>(this Action<T> action, T arg)
	{
		if (action != null)
		{
			action(arg);
		}
	}

	public static void SafeCall<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2)
	{
		if (action != null)
		{
			action(arg1, arg2);
		}
	}

	public static void SafeCall<T1, T2>(UnityEvent<T1, T2> unityEvent, T1 arg1, T2 arg2)
	{
		if (unityEvent != null)
		{
			unityEvent.Invoke(arg1, arg2);
		}
	}
}
