/*
 * The garden's main window's settings button: it opens the settings window and moves the bottom
 * panel out of its way (the settings window brings the panel back as it closes). It stands in a file
 * of its own until the settings window's classes build.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIGameWindow
{
	private const string SETTINGS_WINDOW = "Settings";

	[SerializeField]
	private Button _settingsButton;

	protected override void CreateWindow()
	{
		base.CreateWindow();
		_settingsButton.onClick.AddListener(OnSettingsButtonClick);
	}

	public void OnSettingsButtonClick()
	{
		HideBottomElements();
		UIMainController.Instance.GetWindow<UISettingsWindow>(SETTINGS_WINDOW).OpenWindow();
	}
}
