/*
 * The garden's main window's settings button: it opens the settings window and moves the bottom
 * panel out of its way (the settings window brings the panel back as it closes); and its play button,
 * which opens the player's level's window (OnStartMatch3ButtonClick).
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIGameWindow
{
	private const string SETTINGS_WINDOW = "Settings";

	[SerializeField]
	private Button _settingsButton;

	[SerializeField]
	private Button _playButton;

	protected override void CreateWindow()
	{
		base.CreateWindow();
		_settingsButton.onClick.AddListener(OnSettingsButtonClick);
		_playButton.onClick.AddListener(() => OnStartMatch3ButtonClick());
	}

	public void OnSettingsButtonClick()
	{
		HideBottomElements();
		UIMainController.Instance.GetWindow<UISettingsWindow>(SETTINGS_WINDOW).OpenWindow();
	}
}
