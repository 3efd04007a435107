/*
 * A special event's dialogs shown over another window or dialog of the game (destinationWindow: the
 * dialog's id, its event dialogs, whether they open and close with it, at Position). When the
 * destination dialog is made while the event is started and available, the part opens its dialogs
 * (OpenDialog: each of the destination's event dialogs, with the event and the destination's info)
 * and, where AutoClose says so, closes them when the destination closes. CreateWindowIfNotCreated
 * makes one of the event's windows, by name, when it is not made yet.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEventPart : EventPart
{
	public UIEventWindowInfo destinationWindow;

	[SerializeField]
	private Vector2 _position;

	private readonly List<string> _openedDialogs = new List<string>();

	// The dialog manager it listens to: one a start of the game (the asset outlives it).
	private IDialogManager _listenedManager;

	public Vector2 Position
	{
		get { return _position; }
	}

	public override void OnInit()
	{
		IDialogManager manager = ManagerLocator.Get<IDialogManager>();
		if (_listenedManager == manager)
		{
			return;
		}
		_listenedManager = manager;
		manager.OnCreateDialog += OnCreateDialog;
	}

	private void OnCreateDialog(BaseDialog dialog)
	{
		if (destinationWindow == null || !destinationWindow.Active || !destinationWindow.AutoOpen || dialog.nameId != destinationWindow.WindowId)
		{
			return;
		}
		if (destinationWindow.AutoClose)
		{
			dialog.OnWindowClosed.AddListener(CloseDialogs);
		}
		// The destination opens right after it is made; its event dialogs open over it then.
		InvokeHelper.Invoke(() =>
		{
			if (dialog != null && dialog.IsOpened && EventItem.Started && EventItem.IsAvailable())
			{
				OpenDialog();
			}
		});
	}

	public virtual void OpenDialog()
	{
		foreach (AssetBundleUIEventWindowObject window in destinationWindow.Windows)
		{
			if (window == null || string.IsNullOrEmpty(window.name))
			{
				continue;
			}
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(window.name, null, EventItem, destinationWindow);
			_openedDialogs.Add(window.name);
		}
	}

	private void CloseDialogs()
	{
		foreach (string dialogId in _openedDialogs)
		{
			BaseDialog dialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(dialogId);
			if (dialog != null)
			{
				dialog.Close();
			}
		}
		_openedDialogs.Clear();
	}

	public void CreateWindowIfNotCreated(string windowName)
	{
		if (UIMainController.Instance.HasWindow(windowName))
		{
			return;
		}
		AssetBundleUIEventWindowObject window = destinationWindow.Windows.Find(x => x != null && x.name == windowName);
		BaseDialog source = window != null ? window.GetSource() : null;
		if (source != null)
		{
			UIMainController.Instance.LoadWindowByPrefab(source.gameObject, false, null);
		}
	}
}
