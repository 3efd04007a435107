/*
 * Runs delayed work for classes that have no MonoBehaviour of their own: a callback after a delay
 * (in game time, or in real time when scaledTime is false), a callback after a yield instruction,
 * or a coroutine; a callback with no delay runs at the next frame. The work runs on the one persistent InvokeHelper object.
 */
using System;
using System.Collections;
using UnityEngine;

public class InvokeHelper : MonoSingleton<InvokeHelper>
{
	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
	}

	public static Coroutine Invoke(Action action)
	{
		return Instance.StartCoroutine(CallAfter(action, null));
	}

	public static Coroutine Invoke(Action action, float callDelay, bool scaledTime = true)
	{
		object wait = scaledTime ? (object)new WaitForSeconds(callDelay) : new WaitForSecondsRealtime(callDelay);
		return Instance.StartCoroutine(CallAfter(action, wait));
	}

	public static Coroutine Invoke(Action action, YieldInstruction yieldInstruction)
	{
		return Instance.StartCoroutine(CallAfter(action, yieldInstruction));
	}

	public static Coroutine Invoke(Action action, CustomYieldInstruction yieldInstruction)
	{
		return Instance.StartCoroutine(CallAfter(action, yieldInstruction));
	}

	public static Coroutine Invoke(IEnumerator routine)
	{
		return Instance.StartCoroutine(routine);
	}

	private static IEnumerator CallAfter(Action action, object wait)
	{
		yield return wait;
		EventHelper.SafeCall(action);
	}
}
