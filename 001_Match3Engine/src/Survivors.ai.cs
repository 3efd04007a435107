/*
 * Picks one idle action stage at random. Only stages with a weight of at least one and the highest
 * priority compete, and each enters the pool once per unit of weight. Optionally, the previous
 * pick is avoided.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Cutscene;
using UnityEngine;

public class BaseAI : MonoBehaviour
{
}

public class IdleSelector
{
	private bool _dontRepeatIdles;

	private string _lastIdleKey;

	private List<string> _keys = new List<string>();

	public IdleSelector(bool dontRepeatIdles)
	{
		_dontRepeatIdles = dontRepeatIdles;
	}

	public ActionStage SelectIdle(IList<ActionStage> _idles)
	{
		int num = 0;
		_keys.Clear();
		foreach (ActionStage _idle in _idles)
		{
			_idle.UpdateConditions();
			if (_idle.Weight < 1)
			{
				continue;
			}
			int num2 = (int)_idle.Priority;
			if (num2 < num)
			{
				continue;
			}
			// A higher priority discards every lower-priority entry collected so far.
			if (num2 > num)
			{
				_keys.Clear();
				num = num2;
			}
			for (int i = 0; i < _idle.Weight; i++)
			{
				_keys.Add(_idle.Name);
			}
		}
		if (_keys.Count == 0)
		{
			return null;
		}
		// The previous pick is removed only when another key remains, so a lone idle can still
		// repeat.
		if (_dontRepeatIdles && !string.IsNullOrEmpty(_lastIdleKey) && _keys.Any((string x) => !_lastIdleKey.Equals(x)))
		{
			_keys.RemoveAll((string x) => _lastIdleKey.Equals(x));
		}
		int index = UnityEngine.Random.Range(0, _keys.Count);
		_lastIdleKey = _keys[index];
		// Returns a copy of the first stage whose name matches the picked key.
		return _idles.First((ActionStage x) => _lastIdleKey.Equals(x.Name)).Duplicate();
	}
}
