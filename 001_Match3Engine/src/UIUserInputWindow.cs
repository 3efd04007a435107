/*
 * Lets the player change their display name and avatar. Opening resets and refreshes the avatar
 * container and prefills the field with the saved name or a localized default. Every typed
 * character is checked against the name rules, and the apply button is enabled only while the
 * field is not empty. Applying, by button or by Return or keypad Enter, saves a non-empty name,
 * applies avatar changes and closes the popup as accepted.
 */
using System;
using System.Text.RegularExpressions;
using Assets.Scripts.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIUserInputWindow : UIPopupWindow
{
	public TMP_InputField inputField;

	public Button applyButton;

	public AvatarContainer AvatarsContainer;

	private const string LATIN_SYMBOLS = "a-zA-ZА-Яа-яЁёЄєЇїÄäÖöÜüẞßÀàÂâÆæÇçÉéÈèÊêËëÎîÏïÔôŒœÙùÛûÜüŸÿàèéìíòóùúÁáÉéÍíÑñÓóÚúÜü¿¿ÇçĞğÖöŞşÜüÆæØøÅåÃÁÀÂÇÉÊÍÕÓÔÚÜãáàâçéêíõóôúü0-9_ ";

	public int CharacterLimit = 15;

	/// <summary>
	/// Anchored at both ends, so the whole candidate name must consist of the listed letters,
	/// digits, underscores and spaces; used only when the localized input_filter value is "latin".
	/// </summary>
	private Regex _latinSymbolsRegex = new Regex("^[a-zA-ZА-Яа-яЁёЄєЇїÄäÖöÜüẞßÀàÂâÆæÇçÉéÈèÊêËëÎîÏïÔôŒœÙùÛûÜüŸÿàèéìíòóùúÁáÉéÍíÑñÓóÚúÜü¿¿ÇçĞğÖöŞşÜüÆæØøÅåÃÁÀÂÇÉÊÍÕÓÔÚÜãáàâçéêíõóôúü0-9_ ]*$");

	private Regex _firstNoSpaceRegex = new Regex("^[^ ]");

	private Regex _multipleSpaces = new Regex("[ ]{2,}");

	protected override void CreateWindow()
	{
		base.CreateWindow();
		AvatarsContainer.Init();
		UpdateSubmitButtonSprite();
		inputField.onValueChanged.AddListener(delegate
		{
			UpdateSubmitButtonSprite();
		});
		inputField.onValidateInput = OnValidateInput;
		applyButton.onClick.AddListener(OnApply);
	}

	public override void OpenPopup(Action<PopupCallbackParameters> callback)
	{
		AvatarsContainer.Reset();
		BringToTheForeground();
		AvatarsContainer.UpdateContainer();
		UpdateSubmitButtonSprite();
		base.OpenPopup(callback);
		inputField.characterLimit = CharacterLimit;
		string userInput = MonoSingleton<GameController>.Instance.GetUserInput("name");
		string text = Language.Get("PlayerNameDefault");
		inputField.text = ((!string.IsNullOrEmpty(userInput)) ? userInput : text);
	}

	private void OnNameChanged(string inputFieldText)
	{
		MonoSingleton<GameController>.Instance.SetUserInput("name", inputFieldText);
		// Saves progress with force false right after storing the name.
		MonoSingleton<StorageController>.Instance.SaveAll(force: false);
	}

	public void OnApply()
	{
		TryUpdateName();
		TryUpdateAvatar();
		ClosePopupAccepted();
	}

	private void TryUpdateAvatar()
	{
		AvatarsContainer.ApplyChanges();
	}

	/// <summary>
	/// Returns true when the field is empty and nothing is saved, and false after saving; OnApply
	/// ignores the result.
	/// </summary>
	private bool TryUpdateName()
	{
		if (!IsInputValid())
		{
			return true;
		}
		OnNameChanged(inputField.text);
		return false;
	}

	private void UpdateSubmitButtonSprite()
	{
		applyButton.interactable = IsInputValid();
	}

	private bool IsInputValid()
	{
		return !string.IsNullOrEmpty(inputField.text);
	}

	/// <summary>
	/// Tests the text as it would read with ch inserted, and returning '\0' makes the input field
	/// drop the character. For example, a space at index 0 fails the first-character rule, and a
	/// space typed after "Ann " gives "Ann  ", which the multiple-space rule rejects.
	/// </summary>
	private char OnValidateInput(string text, int charIndex, char ch)
	{
		string input = text.Insert(charIndex, ch.ToString());
		string inputFilter = Language.Get("input_filter");
		if ("latin".Equals(inputFilter) && !_latinSymbolsRegex.IsMatch(input))
		{
			return '\0';
		}
		if (!_firstNoSpaceRegex.IsMatch(input))
		{
			return '\0';
		}
		if (_multipleSpaces.IsMatch(input))
		{
			return '\0';
		}
		return ch;
	}

	private void Update()
	{
		// Polled every frame while this component is enabled; an empty field still closes the
		// popup, just without saving a name.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			OnApply();
		}
	}
}
