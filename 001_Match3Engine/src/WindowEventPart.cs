/*
 * A special event's window shown inside another window (the level's result, the level's tasks, ...):
 * when the window whose key it names opens (SpecialEventsController.TryShowSpecialEventWindow), the
 * event's window (an event with levels of its own: in one of them only) is made from its prefab as a
 * popup of that window and opened for the event; CloseWindow closes it with its host.
 */
using UnityEngine;

public class WindowEventPart : EventPart
{
	[SerializeField]
	private string _invokerKey;

	[SerializeField]
	private AssetBundleGameObject _window;

	private string _windowName;

	public override void OnInit()
	{
	}

	public bool IsInvokedBy(string invokerKey)
	{
		return !string.IsNullOrEmpty(_invokerKey) && _invokerKey == invokerKey;
	}

	public bool TryShowWindow(UISpecialEventParams parameters)
	{
		UIBaseWindow parentWindow = UIMainController.Instance.GetWindow(_invokerKey);
		LevelEventPart levels = EventItem.GetPart<LevelEventPart>();
		if (parentWindow == null || _window == null || levels != null && !levels.IsOwnLevel())
		{
			return false;
		}
		_windowName = UIMainController.Instance.LoadWindowByPrefab(_window.GetSource(), false, parentWindow);
		if (_windowName == null)
		{
			return false;
		}
		UISpecialEventWindow window = UIMainController.Instance.GetWindow<UISpecialEventWindow>(_windowName);
		if (window == null)
		{
			return false;
		}
		window.OpenWindow(EventItem, parameters);
		return true;
	}

	public void CloseWindow()
	{
		if (string.IsNullOrEmpty(_windowName))
		{
			return;
		}
		UISpecialEventWindow window = UIMainController.Instance.GetWindow<UISpecialEventWindow>(_windowName);
		if (window != null)
		{
			window.CloseWindow();
		}
	}
}
