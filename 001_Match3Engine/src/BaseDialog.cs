/*
 * Base of the game's dialogs. The dialog manager creates a dialog under the dialogs' parent and
 * names it by its id (nameId); Open shows it, keeps the close callback, plays the open animation
 * and hands the extra values on to OnOpen. Close reports to the close callback once (None unless
 * CloseWindow gave another result), plays the close animation and destroys the dialog after half a
 * second, when the manager drops it and opens the next queued dialog. Accept and decline close
 * with their result; escape declines unless it is blocked.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class BaseDialog : MonoBehaviour, IDialog
{
	public string nameId;

	public Action<PopupCallbackParameters> OnClose;

	public UnityEvent OnWindowClosed = new UnityEvent();

	[SerializeField]
	protected Animation _dialogAnimation;

	[SerializeField]
	protected string _openAnimationName = "Open";

	[SerializeField]
	protected string _closeAnimationName = "Close";

	protected bool _blockWindowEscape;

	protected IEnumerator deleteCoroutine;

	private PopupCallbackParameters _closeParameters;

	private object[] _param;

	public bool IsOpened { get; protected set; }

	public Animation dialogAnimation
	{
		get { return _dialogAnimation; }
	}

	public string OpenAnimationName
	{
		get { return _openAnimationName; }
	}

	public string CloseAnimationName
	{
		get { return _closeAnimationName; }
	}

	public virtual void OnCreateDialog()
	{
	}

	public void Open(Action<PopupCallbackParameters> onClose = null, params object[] param)
	{
		OnClose = onClose;
		_param = param ?? new object[0];
		IsOpened = true;
		if (deleteCoroutine != null)
		{
			StopCoroutine(deleteCoroutine);
			deleteCoroutine = null;
		}
		gameObject.SetActive(true);
		transform.SetAsLastSibling();
		ManagerLocator.Get<IDialogManager>().AddDialogInOpen(this);
		PlayShowAnimation();
		OnOpen(_param);
	}

	/// <summary>
	/// The values the dialog was opened with, so it can be opened again as it was.
	/// </summary>
	public object[] GetOpenParams()
	{
		return _param;
	}

	protected virtual void OnOpen(params object[] param)
	{
	}

	public void PlayShowAnimation()
	{
		if (_dialogAnimation != null)
		{
			_dialogAnimation.Play(_openAnimationName);
		}
	}

	public float GetAnimationLength(string animationName)
	{
		AnimationClip clip = _dialogAnimation != null ? _dialogAnimation.GetClip(animationName) : null;
		return clip != null ? clip.length : 0f;
	}

	public virtual void OnAcceptButtonClick()
	{
		CloseWindow(new PopupCallbackParameters { CallbackType = PopupCallbackType.Accepted });
	}

	public virtual void OnDeclineButtonClick()
	{
		CloseWindow(new PopupCallbackParameters { CallbackType = PopupCallbackType.Denied });
	}

	public virtual void TryCloseWindowByEscapeButton()
	{
		if (!_blockWindowEscape)
		{
			OnDeclineButtonClick();
		}
	}

	public virtual void ReceiveUIEvents(UIEventsArgs args)
	{
	}

	public virtual void OnWindowStateChanged()
	{
	}

	/// <summary>
	/// Closes through Close, so a subclass's Close runs too, and reports this result.
	/// </summary>
	public void CloseWindow(PopupCallbackParameters parameters)
	{
		_closeParameters = parameters;
		Close();
	}

	public virtual void Close()
	{
		IsOpened = false;
		ReportClose();
		if (_dialogAnimation != null)
		{
			_dialogAnimation.Play(_closeAnimationName);
		}
		if (deleteCoroutine != null)
		{
			return;
		}
		if (!gameObject.activeInHierarchy)
		{
			DestroyDialog();
			return;
		}
		deleteCoroutine = DestroyUI(0.5f);
		StartCoroutine(deleteCoroutine);
	}

	public virtual void CloseImmideatly()
	{
		IsOpened = false;
		ReportClose();
		DestroyDialog();
	}

	private void ReportClose()
	{
		Action<PopupCallbackParameters> onClose = OnClose;
		PopupCallbackParameters parameters = _closeParameters ?? new PopupCallbackParameters { CallbackType = PopupCallbackType.None };
		OnClose = null;
		_closeParameters = null;
		if (onClose != null)
		{
			onClose(parameters);
		}
	}

	protected IEnumerator DestroyUI(float delay)
	{
		yield return new WaitForSeconds(delay);
		DestroyDialog();
	}

	private void DestroyDialog()
	{
		Destroy(gameObject);
		ManagerLocator.Get<IDialogManager>().RemoveDialog(this);
		OnWindowClosed.Invoke();
	}
}
