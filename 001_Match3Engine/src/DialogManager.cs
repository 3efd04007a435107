/*
 * The game's dialog manager. A dialog is made once per id and stays until it has closed: from the
 * dialog database that ResourceLocator holds, else from its class (the one a typed call gave for
 * the id, else the class named like the id, else the type asked for) as a new object under the
 * dialogs' parent. Open shows it at once; OpenInQueue waits while a dialog is open or the queue is
 * stopped, so queued dialogs open one after the other as each closes; OpenBeforeQueue goes to the
 * front of the queue. Lookups by name find the dialogs made and not yet gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class DialogManager : IDialogManager
{
	private static Dictionary<string, Type> _dialogClasses;

	private readonly Transform _parent;
	private readonly List<BaseDialog> _dialogs = new List<BaseDialog>();
	private readonly List<IDialogInQueue> _queue = new List<IDialogInQueue>();
	private readonly Dictionary<string, Type> _dialogTypes = new Dictionary<string, Type>();
	private readonly HashSet<BaseDialog> _closingAll = new HashSet<BaseDialog>();
	private Action _onAllClosed;
	private bool _stopShowQueue;

	public DialogManager(Transform dialogsParent)
	{
		_parent = dialogsParent;
	}

	public event Action<BaseDialog> OnCreateDialog;

	public event Action OnOpenDialog;

	public event Action OnExitDialog;

	public bool StopShowQueue
	{
		get { return _stopShowQueue; }
		set
		{
			_stopShowQueue = value;
			ProccessDialogs();
		}
	}

	public int ActiveWindowsCount
	{
		get { return GetDialogs().Count(); }
	}

	public void Open<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog
	{
		OpenDialog(dialogId, typeof(TDialog), ResourceLocator.DialogDataBaseSO, onClose, param);
	}

	public void OpenFromRes<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog
	{
		OpenDialog(dialogId, typeof(TDialog), ResourceLocator.DialogFromResSO, onClose, param);
	}

	public void OpenInQueue<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog
	{
		KeepType(dialogId, typeof(TDialog));
		_queue.Add(new DialogInQueue<TDialog>(dialogId, param, onClose));
		ProccessDialogs();
	}

	public void OpenBeforeQueue<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog
	{
		KeepType(dialogId, typeof(TDialog));
		_queue.Insert(0, new DialogInQueue<TDialog>(dialogId, param, onClose));
		ProccessDialogs();
	}

	public void OpenNextDialogInQueue()
	{
		if (_queue.Count == 0)
		{
			return;
		}

		IDialogInQueue next = _queue[0];
		_queue.RemoveAt(0);
		next.OpenDialogWithParams();
	}

	public void ProccessDialogs()
	{
		_dialogs.RemoveAll(x => x == null);
		if (!_stopShowQueue && !HasOpenedDialogs())
		{
			OpenNextDialogInQueue();
		}
	}

	public void ClearDialogsQueue()
	{
		_queue.Clear();
	}

	public bool IsDialogueQueued(string dialogId)
	{
		return _queue.Any(x => x.GetIdDialog() == dialogId);
	}

	public bool IsDialogueOpened(string dialogId)
	{
		return GetDialogs().Any(x => x.nameId == dialogId);
	}

	public bool HasOpenedDialogs()
	{
		return GetDialogs().Any();
	}

	public IEnumerable<BaseDialog> GetDialogs()
	{
		return _dialogs.Where(x => x != null && x.IsOpened).ToList();
	}

	public BaseDialog GetOpenedDialog<TDialog>() where TDialog : BaseDialog
	{
		return GetDialogs().LastOrDefault(x => x is TDialog);
	}

	public BaseDialog GetLastDialog(Func<BaseDialog, bool> predicate = null)
	{
		return GetDialogs().LastOrDefault(x => predicate == null || predicate(x));
	}

	public TDialog GetDialogByName<TDialog>(string dialogId) where TDialog : BaseDialog
	{
		return FindDialogNotCreate<TDialog>(dialogId);
	}

	public T FindDialogNotCreate<T>(string name) where T : BaseDialog
	{
		return _dialogs.LastOrDefault(x => x != null && x.nameId == name) as T;
	}

	public T GetDialog<T>(string name) where T : BaseDialog
	{
		return FindDialogNotCreate<T>(name) ?? CreateDialog(name, typeof(T), ResourceLocator.DialogDataBaseSO) as T;
	}

	/// <summary>
	/// A dialog that stays on screen and is not opened or queued, such as the HUD: the one there is,
	/// else a new one under the dialogs' parent, made from its prefab where one ships (Windows/<name>).
	/// </summary>
	public T GetStaticDialog<T>(string name) where T : Component
	{
		T dialog = Object.FindObjectOfType<T>();
		if (dialog == null)
		{
			T prefab = Resources.Load<T>("Windows/" + name);
			dialog = prefab != null ? Object.Instantiate(prefab, _parent, false) : NewObject(name).AddComponent<T>();
			dialog.name = name;
			dialog.gameObject.SetActive(true);
		}
		return dialog;
	}

	public void Close<T>() where T : BaseDialog
	{
		foreach (BaseDialog dialog in GetDialogs().Where(x => x is T))
		{
			dialog.Close();
		}
	}

	public void CloseAllOpenedDialogs(Action onClose = null)
	{
		List<BaseDialog> opened = GetDialogs().ToList();
		_closingAll.UnionWith(opened);
		_onAllClosed += onClose;
		foreach (BaseDialog dialog in opened)
		{
			dialog.Close();
		}
		ReportAllClosed();
	}

	public void AddDialogInOpen(BaseDialog dialog)
	{
		_dialogs.Remove(dialog);
		_dialogs.Add(dialog);
		if (OnOpenDialog != null)
		{
			OnOpenDialog();
		}
	}

	public void RemoveDialog(BaseDialog dialog)
	{
		if (_dialogs.Remove(dialog))
		{
			MonoSingleton<DialogsViewer>.Instance.ListDialogs.Remove(dialog);
			if (OnExitDialog != null)
			{
				OnExitDialog();
			}
		}
		_closingAll.Remove(dialog);
		ReportAllClosed();
		ProccessDialogs();
	}

	private void ReportAllClosed()
	{
		_closingAll.RemoveWhere(x => x == null);
		if (_closingAll.Count > 0 || _onAllClosed == null)
		{
			return;
		}

		Action onClose = _onAllClosed;
		_onAllClosed = null;
		onClose();
	}

	private void OpenDialog(string dialogId, Type type, DialogDataBase database, Action<PopupCallbackParameters> onClose, object[] param)
	{
		KeepType(dialogId, type);
		// A dialog that is open or not yet shown is opened again; one that is closing gives way to a new one.
		BaseDialog dialog = _dialogs.LastOrDefault(x => x != null && x.nameId == dialogId && (x.IsOpened || !x.gameObject.activeSelf))
		                    ?? CreateDialog(dialogId, type, database);
		if (dialog != null)
		{
			dialog.Open(onClose, param);
		}
	}

	private void KeepType(string dialogId, Type type)
	{
		if (type != typeof(BaseDialog))
		{
			_dialogTypes[dialogId] = type;
		}
	}

	private BaseDialog CreateDialog(string dialogId, Type type, DialogDataBase database)
	{
		BaseDialog dialog = database != null ? database.GetWindow<BaseDialog>(dialogId) : null;
		if (dialog != null)
		{
			dialog.gameObject.SetActive(false);
			dialog.transform.SetParent(_parent, false);
		}
		else
		{
			Type dialogType = GetDialogType(dialogId, type);
			if (dialogType == null)
			{
				Debug.LogError("Dialog " + dialogId + " has no class of type " + type.Name);
				return null;
			}
			dialog = (BaseDialog)NewObject(dialogId).AddComponent(dialogType);
		}

		dialog.name = dialogId;
		dialog.nameId = dialogId;
		_dialogs.Add(dialog);
		MonoSingleton<DialogsViewer>.Instance.Add(dialog);
		dialog.OnCreateDialog();
		if (OnCreateDialog != null)
		{
			OnCreateDialog(dialog);
		}
		return dialog;
	}

	// The class kept for the id, else the class named like the id (the one of the shortest full
	// name where namespaces repeat it), else the type asked for.
	private Type GetDialogType(string dialogId, Type type)
	{
		if (_dialogClasses == null)
		{
			_dialogClasses = new Dictionary<string, Type>();
			foreach (Type t in typeof(BaseDialog).Assembly.GetTypes().OrderBy(x => x.FullName.Length))
			{
				if (typeof(BaseDialog).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && !_dialogClasses.ContainsKey(t.Name))
				{
					_dialogClasses.Add(t.Name, t);
				}
			}
		}

		Type found;
		if (_dialogTypes.TryGetValue(dialogId, out found) && type.IsAssignableFrom(found))
		{
			return found;
		}
		if (_dialogClasses.TryGetValue(dialogId, out found) && type.IsAssignableFrom(found))
		{
			return found;
		}
		return type.IsAbstract ? null : type;
	}

	// An inactive object under the dialogs' parent: its dialog wakes when it opens.
	private GameObject NewObject(string name)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.SetActive(false);
		go.transform.SetParent(_parent, false);
		return go;
	}
}
