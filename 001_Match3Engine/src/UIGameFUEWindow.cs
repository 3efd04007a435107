/*
 * Hosts the first-time-user tutorial steps. LoadFUE destroys any existing stage objects, loads the
 * named stage prefab from Resources under FUEPrefabs, parents it under fueObjectsRoot and hands it
 * this window through OnOpen. The stage object can then pick Alice's side with
 * RefreshAlicePosition and place text with ShowTextBox and HideTextBox. Popup clicks go to the
 * current stage object, and closing the window notifies it before dropping the reference. While
 * open, the window blocks the escape button and ignores escape itself; EnableCanvas lifts it onto
 * the Particles sorting layer, and a switch to Closed turns that override off.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIGameFUEWindow : UIBaseWindow
{
	public Transform fueObjectsRoot;

	public RectTransform textPanel;

	public TMP_Text textElement;

	public RectTransform aliceImage;

	public RectTransform aliceParentRect;

	public TMP_Text sideTextElement;

	public TMP_Text centerTextElement;

	[SerializeField]
	private Canvas _canvas;

	private UIFUEObject _currentFUEObj;

	private Dictionary<string, UIFUEObject> _fueObjects = new Dictionary<string, UIFUEObject>();

	public FUEParams FUEParams { get; private set; }

	public void LoadFUE(string stageName, FUEParams parameters = null)
	{
		ClearFUEObjects();
		FUEParams = parameters;
		// ClearFUEObjects has just emptied the cache, so each load instantiates a fresh prefab
		// rather than reusing one.
		_currentFUEObj = GetFUEGO(stageName);
		_currentFUEObj.OnOpen(this);
	}

	public void UnloadFUE(string stageName)
	{
		ClearFUEObjects();
		CloseWindow();
	}

	/// <summary>
	/// Also switches textElement between the side and center text, so call this before ShowTextBox
	/// or the text lands in the previously chosen element.
	/// </summary>
	public void RefreshAlicePosition(AliceFUESide side)
	{
		switch (side)
		{
		case AliceFUESide.Left:
			aliceParentRect.gameObject.SetActive(value: true);
			aliceParentRect.SetAsFirstSibling();
			aliceImage.localScale = Vector3.one;
			centerTextElement.gameObject.SetActive(value: false);
			sideTextElement.gameObject.SetActive(value: true);
			textElement = sideTextElement;
			break;
		case AliceFUESide.Right:
			aliceParentRect.gameObject.SetActive(value: true);
			aliceParentRect.SetAsLastSibling();
			// Right mirrors Alice with a negative x scale and moves her last among her siblings,
			// the opposite order to Left.
			aliceImage.localScale = new Vector3(-1f, 1f, 1f);
			centerTextElement.gameObject.SetActive(value: false);
			sideTextElement.gameObject.SetActive(value: true);
			textElement = sideTextElement;
			break;
		case AliceFUESide.None:
			aliceParentRect.gameObject.SetActive(value: false);
			sideTextElement.gameObject.SetActive(value: false);
			centerTextElement.gameObject.SetActive(value: true);
			textElement = centerTextElement;
			break;
		}
	}

	public void ShowTextBox(string localizationTextKey, RectTransform targetRect)
	{
		textPanel.gameObject.SetActive(value: true);
		textPanel.transform.position = targetRect.position;
		textElement.text = Language.Get(localizationTextKey, "FUE");
	}

	public void HideTextBox()
	{
		textPanel.gameObject.SetActive(value: false);
	}

	public void OnPopupClick()
	{
		if (_currentFUEObj != null)
		{
			_currentFUEObj.OnPopupClick();
		}
	}

	public override void OpenWindow()
	{
		base.OpenWindow();
		BringToTheForeground();
		UIMainController.Instance.BlockEscapeButton = true;
	}

	public override void CloseWindow()
	{
		// The base close runs first; the stage object is told afterwards and the reference is
		// cleared, so a later popup click is ignored.
		base.CloseWindow();
		if (_currentFUEObj != null)
		{
			_currentFUEObj.OnWindowClose();
			_currentFUEObj = null;
		}
		UIMainController.Instance.BlockEscapeButton = false;
	}

	/// <summary>
	/// Left empty so the escape button can never close a tutorial step.
	/// </summary>
	public override void TryCloseWindowByEscapeButton()
	{
	}

	public override void OnWindowStateChanged()
	{
		base.OnWindowStateChanged();
		if (CurrentState == WindowState.Closed)
		{
			EnableCanvas(value: false);
		}
	}

	public void EnableCanvas(bool value)
	{
		// Turning it off only clears overrideSorting; the layer name and order stay set until the
		// next enable.
		_canvas.overrideSorting = value;
		if (value)
		{
			_canvas.sortingLayerName = "Particles";
			_canvas.sortingOrder = 3;
		}
	}

	private UIFUEObject GetFUEGO(string fueObjectName)
	{
		if (!_fueObjects.ContainsKey(fueObjectName))
		{
			CreateFUEGO(fueObjectName);
		}
		return _fueObjects[fueObjectName];
	}

	private void CreateFUEGO(string fueObjectName)
	{
		GameObject original = Resources.Load<GameObject>("FUEPrefabs/" + fueObjectName);
		UIFUEObject component = Object.Instantiate(original).GetComponent<UIFUEObject>();
		// worldPositionStays false keeps the prefab's local layout relative to the root instead of
		// its spawn position.
		component.transform.SetParent(fueObjectsRoot, worldPositionStays: false);
		_fueObjects.Add(fueObjectName, component);
		SetRootDirty();
	}

	private void ClearFUEObjects()
	{
		foreach (UIFUEObject value in _fueObjects.Values)
		{
			Object.Destroy(value.gameObject);
		}
		_fueObjects.Clear();
	}

	private void SetRootDirty()
	{
		// Toggling the root off and on makes its components run their disable and enable callbacks
		// with the new child in place.
		fueObjectsRoot.gameObject.SetActive(value: false);
		fueObjectsRoot.gameObject.SetActive(value: true);
	}
}
