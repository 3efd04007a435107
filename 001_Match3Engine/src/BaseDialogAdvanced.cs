/// <summary>
/// Dialog whose Close fires OnClose, plays the close animation and deactivates the object 0.5 s
/// later unless it was reopened meanwhile; CloseImmideatly deactivates it at once.
/// </summary>
public class BaseDialogAdvanced : BaseDialog
{
	public override void Close()
	{
		OnClose?.Invoke(new PopupCallbackParameters{CallbackType = PopupCallbackType.None});
		
		if (_dialogAnimation != null)
		{
			_dialogAnimation.Play(_closeAnimationName);
		}

		IsOpened = false;

		InvokeHelper.Invoke(CloseDialog, 0.5f);
	}

	private void CloseDialog()
	{
		if (!IsOpened)
		{
			gameObject.SetActive(false);
		}
	}

	public override void CloseImmideatly()
	{
		OnClose?.Invoke(new PopupCallbackParameters{CallbackType = PopupCallbackType.None});
		IsOpened = false;
		gameObject.SetActive(false);
	}
}
