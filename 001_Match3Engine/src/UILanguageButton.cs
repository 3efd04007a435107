/*
 * A language's button in the settings window, made from the window's template for each language the
 * game offers: its name is the language's code, its texts show the code (TextAct only on the current
 * language) and its image the language's flag. A click switches the game to its language.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UILanguageButton : MonoBehaviour
{
	public TMP_Text TextAct;

	public TMP_Text TextNonAct;

	public Image FlagImage;

	public UISettingsWindow SettingsWindow { get; set; }

	[SerializeField]
	private Button _button;

	public void AddListener()
	{
		_button.onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		SettingsWindow.OnSwitchLanguage(gameObject.name);
	}
}
