/*
 * A scripted action of a cutscene or of a character's idle stage, kept as an asset in a stage's
 * list. The stage asks it for the action to run (GetAction, which ties it to its quest), starts it,
 * updates it each frame until it finishes, and passes it at once with ForceFinish when the stage is
 * skipped (an action that leaves a lasting change makes it there too). OnInterruptQueue tells it
 * that its queue was stopped. An action that does not wait for its finish lets the next action of
 * its stage start at once.
 */
using System;
using Assets.Scripts.Quests;

public class ScActionBase : ScBase
{
	public enum State
	{
		NotStarted,
		Running,
		Completed
	}

	public bool DoNotWaitForFinish;

	[NonSerialized]
	public Quest ParentQuest;

	public State CurrentState { get; private set; }

	/// <summary>
	/// How long the action plays, for an action that waits for what it starts.
	/// </summary>
	protected float _duration;

	public virtual ScActionBase GetAction(Quest ParentQuest)
	{
		this.ParentQuest = ParentQuest;
		return this;
	}

	public virtual void Start()
	{
		CurrentState = State.Running;
	}

	public virtual void Update()
	{
	}

	public virtual void Finish()
	{
		CurrentState = State.Completed;
	}

	public virtual void ForceFinish()
	{
		CurrentState = State.Completed;
	}

	public virtual void OnInterruptQueue()
	{
		CurrentState = State.Completed;
	}

	/// <summary>
	/// The tutorial steps that the action tracks itself; an action tracks none.
	/// </summary>
	public virtual int GetStepsCount()
	{
		return 0;
	}

	protected virtual void CalculateDuration()
	{
		_duration = 0f;
	}

	public void ResetState()
	{
		CurrentState = State.NotStarted;
	}
}
