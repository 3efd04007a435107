/*
 * Base of the load steps that OperationsLoader runs at the start. Do starts a step; the step calls
 * CompleteOperation (or Resolve, as the promise it also is) when it has finished, which marks it done,
 * puts its progress at 1, logs it and calls the handler that OnComplete registered. A step whose doAsync is set
 * runs beside the next ones; any other holds them back until it completes.
 */
using System;
using RSG;
using UnityEngine;

public abstract class GameLoadOperation : IGameLoadOperation
{
	public enum State
	{
		Processing,
		Completed
	}

	private readonly Promise _promise = new Promise();
	private Action<GameLoadOperation> _onComplete;
	protected float _currentProgress;

	public bool doAsync { get; protected set; }

	public bool isDone { get; private set; }

	public State CurState
	{
		get { return isDone ? State.Completed : State.Processing; }
	}

	public abstract void Do();

	public void OnComplete(Action<GameLoadOperation> onComplete)
	{
		_onComplete += onComplete;
	}

	public virtual float GetProgress()
	{
		return isDone ? 1f : _currentProgress;
	}

	protected void CompleteOperation()
	{
		if (isDone)
		{
			return;
		}
		isDone = true;
		_currentProgress = 1f;
		Debug.Log(string.Format("Operation {0} completed", GetType().Name));
		_promise.Resolve();
		Action<GameLoadOperation> onComplete = _onComplete;
		_onComplete = null;
		if (onComplete != null)
		{
			onComplete(this);
		}
	}

	protected void Resolve()
	{
		CompleteOperation();
	}

	public void Done(Action onResolved)
	{
		_promise.Done(onResolved);
	}

	public void Done(Action onResolved, Action<Exception> onRejected)
	{
		_promise.Done(onResolved, onRejected);
	}
}
