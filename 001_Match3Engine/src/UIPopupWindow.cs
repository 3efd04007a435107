/*
 * A window that answers the one who opened it. OpenPopup keeps the callback and opens the window;
 * the callback is called once, as the popup closes, with the parameters it was closed with
 * (CloseWindow(parameters), ClosePopupAccepted) or with CallbackType None when it is simply closed.
 * A subclass may add to _callback while it is open, or call it early and clear it.
 */
using System;

public class UIPopupWindow : UIBaseWindow
{
	protected Action<PopupCallbackParameters> _callback;

	private PopupCallbackParameters _closeParameters;

	public virtual void OpenPopup(Action<PopupCallbackParameters> callback = null)
	{
		_callback = callback;
		OpenWindow();
	}

	public void CloseWindow(PopupCallbackParameters parameters)
	{
		_closeParameters = parameters;
		CloseWindow();
	}

	public virtual void ClosePopupAccepted()
	{
		CloseWindow(new PopupCallbackParameters
		{
			CallbackType = PopupCallbackType.Accepted
		});
	}

	public override void CloseWindow()
	{
		base.CloseWindow();
		Action<PopupCallbackParameters> callback = _callback;
		PopupCallbackParameters parameters = _closeParameters ?? new PopupCallbackParameters
		{
			CallbackType = PopupCallbackType.None
		};
		_callback = null;
		_closeParameters = null;
		EventHelper.SafeCall(callback, parameters);
	}
}
