/*
 * A garden queue event that shows a window: when its turn comes it takes the window of that name
 * from UIMainController and hands it to onShow, which fills and opens it. It is completed once the
 * window is no longer visible. Its name is the window's name and the id (e.g. an offer's).
 */
using System;

public class ShowPopupGameEvent<T> : BaseGameEvent where T : UIBaseWindow
{
	private readonly string _windowName;

	private readonly Action<T> _onShow;

	private readonly string _id;

	private T _window;

	public ShowPopupGameEvent(string windowName, Action<T> onShow, GameEventsPriority priority = GameEventsPriority.Normal, string id = "")
		: base(priority)
	{
		_windowName = windowName;
		_onShow = onShow;
		_id = id;
	}

	public override string GetName()
	{
		return _windowName + _id;
	}

	public override void Start()
	{
		_window = UIMainController.Instance.GetWindow<T>(_windowName);
		if (_window != null && _onShow != null)
		{
			_onShow(_window);
		}
	}

	public override bool IsCompleted()
	{
		return _window == null || !_window.IsWindowVisible();
	}
}
