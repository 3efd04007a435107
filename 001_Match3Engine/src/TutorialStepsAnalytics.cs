/*
 * Tracks the player's way through the tutorial: each tracked moment is a step of the tutorial
 * steps sequence (a custom moment is the stage of the sequence's node with its key), sent as a
 * Tutorial event with the step's number and name.
 */
using System.Linq;
using Assets.Scripts.Analytics;
using UnityEngine;

public partial class TutorialStepsAnalytics
{
	private readonly TutorialStepsSequence _sequence;

	private readonly AnalyticsController _controller;

	public TutorialStepsAnalytics(AnalyticsController controller, TutorialStepsSequence sequence)
	{
		_controller = controller;
		_sequence = sequence;
	}

	public void OnCustomEvent(string key, int stage = 0)
	{
		CustomTutorialStepNode node = _sequence != null ? _sequence.GetNode<CustomTutorialStepNode>(x => x.Key == key) : null;
		if (node == null)
		{
			Debug.LogWarning("Tutorial steps: no custom step " + key);
			return;
		}
		TrackStep(node, node.MinStep + stage, stage, key);
	}

	private void TrackStep(TutorialStepsNode node, int step, int index, string group)
	{
		if (step < node.MinStep || step > node.MaxStep)
		{
			Debug.LogWarning("Tutorial steps: step " + step + " is out of " + group);
			return;
		}

		var dto = new TutorialAnalyticsEventDto();
		dto.EventTitle = AnalyticsConstants.DTD_EVENT_TUTORIAL_SEQUENCE;
		dto.Type = _sequence.Id;
		dto.StepBookmark = (uint)step;
		dto.StepName = node.GetDebugStrings().ElementAtOrDefault(index);
		dto.StepGroup = group;
		_controller.TrackCustom(dto);
	}
}
