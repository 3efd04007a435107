/*
 * Base of the game's windows. A window is a component on an object under the UI canvas that
 * UIMainController makes and keeps under its name (nameId); CreateWindow runs once when it is made,
 * and it stays hidden until the game opens it. OpenWindow loads the window's asset references,
 * shows it and plays its open animation; CloseWindow plays the close animation and hides it
 * (CloseWindow(false) hides it at once). Each step sets CurrentState, then calls
 * OnWindowStateChanged and raises OnCurrentWindowState: Open and OpenAnimation when opening, Opened
 * and Active once the animation is over (the next frame at the soonest); CloseAnimation when
 * closing, Closed once it is over. OnWindowOpen is raised as the window opens, OnWindowClosed once
 * it is closed. Child popups are kept under ContainerForPopups; a dependent child opens and closes
 * with its parent. The escape (back) key reaches the top window's TryCloseWindowByEscapeButton,
 * which closes it.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIBaseWindow : MonoBehaviour
{
	public enum WindowState
	{
		Closed,
		Open,
		OpenAnimation,
		Opened,
		Active,
		CloseAnimation
	}

	public string nameId;

	public UIBaseWindowAnimation windowAnimation;

	public Transform ContainerForPopups;

	public UIAssetReferences assetReferences;

	private bool _created;

	private Coroutine _stateRoutine;

	public event Action OnWindowOpen;

	public event Action OnWindowClosed;

	public event Action<WindowState> OnCurrentWindowState;

	public WindowState CurrentState { get; private set; }

	public UIBaseWindow ParentWindow { get; private set; }

	// Runs CreateWindow the first time and hides the new window without raising its state change.
	internal void Prepare()
	{
		if (_created)
		{
			return;
		}
		_created = true;
		try
		{
			CreateWindow();
		}
		finally
		{
			CurrentState = WindowState.Closed;
			gameObject.SetActive(false);
		}
	}

	protected virtual void CreateWindow()
	{
	}

	public virtual void OpenWindow()
	{
		Prepare();
		StopStateRoutine();
		gameObject.SetActive(true);
		if (assetReferences != null)
		{
			assetReferences.LoadAssets();
		}
		SwitchState(WindowState.Open);
		EventHelper.SafeCall(OnWindowOpen);
		// A handler may have closed the window again.
		if (CurrentState != WindowState.Open)
		{
			return;
		}
		SwitchState(WindowState.OpenAnimation);
		if (windowAnimation != null)
		{
			windowAnimation.PlayOpenAnimation();
		}
		if (gameObject.activeInHierarchy)
		{
			_stateRoutine = StartCoroutine(FinishOpening());
		}
		else
		{
			FinishOpen();
		}
	}

	public virtual void OpenWindow(object paramsData)
	{
		OpenWindow();
	}

	public virtual void CloseWindow()
	{
		CloseWindow(true);
	}

	public void CloseWindow(bool animated)
	{
		if (CurrentState == WindowState.Closed || CurrentState == WindowState.CloseAnimation)
		{
			return;
		}
		StopStateRoutine();
		SwitchState(WindowState.CloseAnimation);
		if (animated && windowAnimation != null)
		{
			windowAnimation.PlayCloseAnimation();
		}
		if (animated && gameObject.activeInHierarchy)
		{
			_stateRoutine = StartCoroutine(FinishClosing());
		}
		else
		{
			FinishClose();
		}
	}

	public void HideWindowImmediately()
	{
		StopStateRoutine();
		if (windowAnimation != null)
		{
			windowAnimation.HideImmediately();
		}
		if (CurrentState != WindowState.Closed)
		{
			FinishClose();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	// Closes this window and opens the window of that name (this one again when it is its own).
	public void SwitchWindow(string name)
	{
		if (name != nameId)
		{
			CloseWindow();
		}
		UIMainController.Instance.GetWindow(name).OpenWindow();
	}

	public virtual void TryCloseWindowByEscapeButton()
	{
		CloseWindow();
	}

	public virtual void ReceiveUIEvents(UIEventsArgs args)
	{
	}

	public virtual void OnWindowStateChanged()
	{
	}

	public void BringToTheForeground()
	{
		transform.SetAsLastSibling();
	}

	public bool IsWindowVisible()
	{
		return CurrentState != WindowState.Closed && gameObject.activeSelf;
	}

	public bool IsWindowCompletelyOpen()
	{
		return CurrentState == WindowState.Opened || CurrentState == WindowState.Active;
	}

	public bool IsWindowPlayAnim()
	{
		return CurrentState == WindowState.OpenAnimation || CurrentState == WindowState.CloseAnimation;
	}

	protected void SwitchState(WindowState state)
	{
		CurrentState = state;
		OnWindowStateChanged();
		EventHelper.SafeCall(OnCurrentWindowState, state);
	}

	// Keeps the popup under this window and under its name with UIMainController.
	public void AddChildPopupDirectly(UIBaseWindow popup)
	{
		popup.transform.SetParent(ContainerForPopups != null ? ContainerForPopups : transform, false);
		popup.ParentWindow = this;
		UIMainController.Instance.Register(popup);
		popup.Prepare();
	}

	public void AddChildPopup(UIBaseWindow popup, bool dependent = true)
	{
		if (popup.ParentWindow != this)
		{
			AddChildPopupDirectly(popup);
		}
		OnWindowOpen -= popup.OpenWindow;
		OnWindowClosed -= popup.CloseWindow;
		if (dependent)
		{
			OnWindowOpen += popup.OpenWindow;
			OnWindowClosed += popup.CloseWindow;
		}
	}

	// Makes the popup from its prefab once (by the prefab's nameId) and adds it as a child.
	public void AddChildPopupByPrefab(UIBaseWindow prefab, bool dependent)
	{
		if (UIMainController.Instance.HasWindow(prefab.nameId))
		{
			return;
		}
		UIBaseWindow popup = Instantiate(prefab);
		popup.nameId = prefab.nameId;
		popup.name = prefab.nameId;
		AddChildPopup(popup, dependent);
	}

	private IEnumerator FinishOpening()
	{
		do
		{
			yield return null;
		}
		while (windowAnimation != null && windowAnimation.IsAnimationPlaying());
		_stateRoutine = null;
		FinishOpen();
	}

	private void FinishOpen()
	{
		SwitchState(WindowState.Opened);
		if (CurrentState == WindowState.Opened)
		{
			SwitchState(WindowState.Active);
		}
	}

	private IEnumerator FinishClosing()
	{
		do
		{
			yield return null;
		}
		while (windowAnimation != null && windowAnimation.IsAnimationPlaying());
		_stateRoutine = null;
		FinishClose();
	}

	private void FinishClose()
	{
		SwitchState(WindowState.Closed);
		// A handler of the change may have opened the window again.
		if (CurrentState == WindowState.Closed)
		{
			gameObject.SetActive(false);
			EventHelper.SafeCall(OnWindowClosed);
		}
	}

	private void StopStateRoutine()
	{
		if (_stateRoutine != null)
		{
			StopCoroutine(_stateRoutine);
			_stateRoutine = null;
		}
	}
}
