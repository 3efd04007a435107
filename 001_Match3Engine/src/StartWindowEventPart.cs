/*
 * A special event's start window: once the event is available, its window (the dialog of the prefab
 * _window) opens in the dialogs' queue, unless it is open or queued already, and only the first time:
 * that it was shown is kept in the event's save (PartsFlags.Started). The window hears that it opened
 * by itself, with the part's name as its invoker key (CompareInvokerKey). It is tried when the event
 * starts or goes on, and each time the game's progress loads or the events' list is updated.
 */
using UnityEngine;

public class StartWindowEventPart : EventPart
{
	[SerializeField]
	protected AssetBundleGameObject _window;

	protected bool _isStarted;

	public bool IsStarted
	{
		get { return _isStarted; }
	}

	public override void OnInit()
	{
	}

	public override void StartEvent()
	{
		TryToShowDialog();
	}

	public override void ContinueEvent()
	{
		TryToShowDialog();
	}

	public override void OnGameEvent(GameEventArgs args)
	{
		switch (args.eventType)
		{
			case GameEventType.ProgressLoaded:
			case GameEventType.SpecialEventsUpdated:
				TryToShowDialog();
				break;
		}
	}

	protected virtual void TryToShowDialog()
	{
		if (EventItem.IsAvailable() && !_isStarted
			&& !ManagerLocator.Get<IDialogManager>().IsDialogueOpened(_window.GetSource().name)
			&& !ManagerLocator.Get<IDialogManager>().IsDialogueQueued(_window.GetSource().name))
		{
			ShowDialog();
		}
	}

	protected virtual void ShowDialog()
	{
		_isStarted = true;
		ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(_window.GetSource().name, null, EventItem, new UISpecialEventParams { invokerKey = name, auto = true });
	}

	// Whether a dialog was opened by this part (its invoker key).
	public bool CompareInvokerKey(string invokerKey)
	{
		return invokerKey == name;
	}

	public override void ResetEvent()
	{
		_isStarted = false;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.SetPartFlags(PartsFlags.Started, _isStarted);
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		_isStarted = specialEventSaveItem.CheckPartFlags(PartsFlags.Started);
	}
}
