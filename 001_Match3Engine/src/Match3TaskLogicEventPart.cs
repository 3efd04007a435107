/*
 * A special event's part that plays along in a match-3 level (the event's chips on the board, its
 * points, the daily tasks, ...). While its event is started and available it is enabled (IsEnabled);
 * the level tells it that the level starts (StartLevel) and that the board's start is done
 * (OnStartFieldProcessesFinished), that the level was won (OnLevelWasFinished) or lost
 * (OnLevelWasFailed), asks it before the player leaves the level (TryExitFromLevel: true when it
 * opened a dialog of its own and the leave waits on it) and hands it the level's points multiplier
 * (SetMultiplier). As a listener of the level's tasks (IMatch3TaskLogicHandler, registered with
 * EventManager while its event runs) it finishes its part when the level's result window closes and
 * resets its progress when the level is tried again.
 * The base does nothing of its own in these: the kinds of parts do.
 */
using System;
using System.Collections;
using Match3Engine;

public abstract class Match3TaskLogicEventPart : EventPart, IMatch3TaskLogicHandler
{
	public virtual bool IsEnabled()
	{
		return EventItem.Started && EventItem.IsAvailable();
	}

	public override void StartEvent()
	{
		EventManager.Instance.AddHandler(this);
	}

	public override void ContinueEvent()
	{
		EventManager.Instance.AddHandler(this);
	}

	public override void EndEvent()
	{
		EventManager.Instance.RemoveHandler(this);
	}

	public virtual void StartLevel()
	{
	}

	public virtual IEnumerator OnStartFieldProcessesFinished()
	{
		yield break;
	}

	public virtual IEnumerator FinishLevel()
	{
		yield break;
	}

	public virtual void OnLevelWasFinished(LevelFinishData levelFinishData)
	{
	}

	public virtual void OnLevelWasFailed()
	{
	}

	public virtual bool TryExitFromLevel(Action tryAgainCallback, Action exitToMainScene, ref bool isDialogOpened)
	{
		return false;
	}

	public virtual void ResetProgress()
	{
	}

	public virtual void SetMultiplier(int value)
	{
	}
}
