/*
 * SpecialEventsController's parts that play along in a match-3 level (Match3TaskLogicEventPart: an
 * event's chips on the board, its points): as a level starts, each enabled part listens to the
 * board's events (EventManager: the chips that it counts, the level's tasks) and hears that the level
 * starts, then that the board's start is done; a won level tells them it was finished (with its
 * data), a lost one that it failed. They listen until the next level starts.
 */
using System.Collections.Generic;
using System.Linq;
using Match3Engine;
using UnityEngine;

public partial class SpecialEventsController
{
	private readonly List<Match3TaskLogicEventPart> _levelParts = new List<Match3TaskLogicEventPart>();

	public void OnLevelStarted(MonoBehaviour host)
	{
		EventManager.Instance.RemoveHandlers(_levelParts);
		_levelParts.Clear();
		_levelParts.AddRange(GetParts<Match3TaskLogicEventPart>().Where(x => x.EventItem.Started && x.IsEnabled()));
		foreach (Match3TaskLogicEventPart part in _levelParts)
		{
			EventManager.Instance.AddHandler(part);
			part.StartLevel();
		}
		foreach (Match3TaskLogicEventPart part in _levelParts)
		{
			host.StartCoroutine(part.OnStartFieldProcessesFinished());
		}
	}

	public void OnLevelFinished(LevelFinishData levelFinishData)
	{
		foreach (Match3TaskLogicEventPart part in _levelParts)
		{
			part.OnLevelWasFinished(levelFinishData);
		}
	}

	public void OnLevelFailed()
	{
		foreach (Match3TaskLogicEventPart part in _levelParts)
		{
			part.OnLevelWasFailed();
		}
	}
}
