/*
 * A tutorial step node whose step count is a serialized value set in the Inspector; the auto flag
 * is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CustomTutorialStepNode : TutorialStepsNode
{
	[SerializeField]
	private string _key;

	public string Key
	{
		get { return _key; }
	}

	[SerializeField]
	private int _stepsCount;

	public override int GetStepsCount(bool auto)
	{
		return _stepsCount;
	}

	public override IEnumerable<string> GetDebugStrings()
	{
		for(int x = 0; x < _stepsCount; x++)
		{
			// Stages are numbered from 1, so a count of 3 yields Stage 1, Stage 2 and Stage 3.
			yield return string.Format("Custom {0} Stage {1}", _key, x+1);
		}
	}
}
