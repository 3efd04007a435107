/*
 * Calls an action at once and then every interval seconds (of game time) while it runs and its
 * object is active, until StopUpdater; the event windows and popups update their timers with it.
 */
using System;
using UnityEngine;

public class UIUpdater : MonoBehaviour
{
	private Action _action;

	private float _interval;

	private float _elapsed;

	public void StartUpdater(Action action, float interval = 1f)
	{
		_action = action;
		_interval = interval;
		_elapsed = 0f;
		if (_action != null)
		{
			_action();
		}
	}

	public void StopUpdater()
	{
		_action = null;
	}

	private void Update()
	{
		if (_action == null)
		{
			return;
		}
		_elapsed += Time.deltaTime;
		if (_elapsed < _interval)
		{
			return;
		}
		_elapsed = 0f;
		_action();
	}
}
