/*
 * Drives the settings screen. CreateWindow fills the version label, reads the language codes and
 * instantiates one language button per code, then wires the music and sound toggles and the close
 * and rate-us buttons. Each OpenWindow syncs the toggles with the audio manager, loads flag
 * sprites the first time, and refreshes the language code, Facebook, Google Play and push labels.
 * A Facebook login click subscribes FbLoginCallBack, which close or destroy removes again if the
 * user is not logged in. Choosing a language goes through OnSwitchLanguage, which asks the
 * localization utilities to switch and marks the chosen button once the switch completes.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISettingsWindow : UIBaseWindow, ILocalize
{
	[SerializeField]
	private TMP_Text _fbButtonText;

	[SerializeField]
	private TMP_Text _gpButtonText;

	[SerializeField]
	private GameObject _gpButton;

	[SerializeField]
	private Toggle _musicToggle;

	[SerializeField]
	private Toggle _soundToggle;

	[SerializeField]
	private TMP_Text _languageCodeTextElement;

	[SerializeField]
	private UILanguageButton _languageButtonElement;

	[SerializeField]
	private GameObject _languagesGrid;

	[SerializeField]
	private List<UILanguageButton> _languagesList;

	[SerializeField]
	private GameObject _buttonFacebook;

	[SerializeField]
	private GameObject _settingsButtons;

	[SerializeField]
	private GameObject _languageButtons;

	[SerializeField]
	private TMP_Text versionTextElement;

	[SerializeField]
	private GameObject _goPushesButton;

	[SerializeField]
	private TMP_Text _pushesTextElement;

	[SerializeField]
	private Button _closeButton;

	[SerializeField]
	private Button _rateUsButton;

	private const string LOG_IN_TEXT_KEY = "SettingsWindow.FBLogIn";

	private const string LOG_OUT_TEXT_KEY = "SettingsWindow.FBLogOut";

	private const string PUSHES_ON_TEXT_KEY = "SettingsWindow.PushesOn";

	private const string PUSHES_OFF_TEXT_KEY = "SettingsWindow.PushesOff";

	/// <summary>
	/// Set by a login click and stays set until close or destroy finds the user logged out and
	/// unsubscribes.
	/// </summary>
	private bool _fbCallBackIsSetted;

	/// <summary>
	/// Codes from Language.languageFilter; index i here matches _languagesList[i] because the
	/// buttons are created in this order.
	/// </summary>
	private string[] _languages;

	private int _currentLanguageIndex;

	[HideInInspector]
	public string CurrentLanguage;

	private bool _languageIconsCreated;

	protected override void CreateWindow()
	{
		base.CreateWindow();
		versionTextElement.text = GetVersionText();
		// Must be filled before CreateLanguageButtons, which iterates it.
		_languages = Language.languageFilter.ToArray();
		CreateLanguageButtons();
		_musicToggle.onValueChanged.AddListener(OnSwitchMusic);
		_soundToggle.onValueChanged.AddListener(OnSwitchSound);
		_closeButton.onClick.AddListener(CloseWindow);
		_rateUsButton.onClick.AddListener(OnRateUsButtonClick);
	}

	public override void OpenWindow()
	{
		base.OpenWindow();
		// Setting isOn fires onValueChanged when the value changes, which just passes the
		// manager's own state back to it.
		_musicToggle.isOn = MonoSingleton<AudioManager>.Instance.IsMusicOn();
		_soundToggle.isOn = MonoSingleton<AudioManager>.Instance.IsSoundOn();
		CreateLanguageIcons();
		UpdateLanguageCodeText();
		UpdateFacebookButton();
		UpdateGpButton();
		UpdatePushesButton();
	}

	public override void CloseWindow()
	{
		// After a successful login the subscription stays, so the window keeps receiving login
		// results.
		if (_fbCallBackIsSetted && !MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
		{
			_fbCallBackIsSetted = false;
			MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= FbLoginCallBack;
		}
		// Restores the game HUD's bottom elements before the base close runs.
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowBottomElements();
		base.CloseWindow();
	}

	private void OnDestroy()
	{
		if (_fbCallBackIsSetted && !MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
		{
			_fbCallBackIsSetted = false;
			MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= FbLoginCallBack;
		}
	}

	public void OnPushesButtonClick()
	{
		bool value = !MonoSingleton<RemoteNotifications>.Instance.IsPushesEnabled();
		MonoSingleton<RemoteNotifications>.Instance.SetPushesEnabled(value);
		UpdatePushesButton();
	}

	public void ClickFbButtonAction()
	{
		// When logged in, the click logs out and flips the label to the log-in text at once; no
		// callback is involved.
		if (MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
		{
			MonoSingleton<SocialController>.Instance.FriendsPlatform.FacebookLogout();
			_fbButtonText.text = Language.Get("SettingsWindow.FBLogIn");
			return;
		}
		// Removing before adding keeps a single subscription however many times the button is
		// pressed.
		MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= FbLoginCallBack;
		MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin += FbLoginCallBack;
		_fbCallBackIsSetted = true;
		// Players who never logged in see the FacebookSignIn window first; returning players go
		// straight to a login that checks connectivity.
		if (!MonoSingleton<StorageController>.Instance.Progress.EverLoginToFacebook)
		{
			UIBaseWindow window = UIMainController.Instance.GetWindow("FacebookSignIn");
			window.OpenWindow();
			window.BringToTheForeground();
		}
		else
		{
			MonoSingleton<SocialController>.Instance.FriendsPlatform.LoginToFbWithInternetChecking();
		}
	}

	public void ClickGpButtonAction()
	{
		// Does nothing when not authenticated; UpdateGpButton hides the button in that case.
		if (SocialServices.SocialServicesPlatform.IsAuthenticated())
		{
			GplayServices.Disconnect();
			UpdateGpButton();
		}
	}

	public void FbLoginCallBack(bool succes)
	{
		if (succes)
		{
			UIRewardWindow window = UIMainController.Instance.GetWindow<UIRewardWindow>("RewardReceived");
			// Opens the reward window in its Facebook variant with both amounts passed as zero.
			window.ChangeRewardPopUp(UIRewardType.Facebook, 0, 0);
			window.OpenWindow();
			_fbButtonText.text = Language.Get("SettingsWindow.FBLogOut");
		}
	}

	public void OnSwitchMusic(bool value)
	{
		MonoSingleton<AudioManager>.Instance.SwitchMusic(value);
	}

	public void OnSwitchSound(bool value)
	{
		MonoSingleton<AudioManager>.Instance.SwitchSound(value);
	}

	public void OnLanguageButtonClick()
	{
	}

	public void EnableButtonLanguage(bool enable)
	{
		// Shows either the language grid or the main settings buttons, never both.
		_languageButtons.SetActive(enable);
		_settingsButtons.SetActive(!enable);
	}

	public void OnButtonChangeLanguageSubmit(string currentLanguage)
	{
		// An empty code falls back to "EN"; a code not in _languages matches nothing, and no
		// switch happens.
		if (string.Equals(currentLanguage, string.Empty))
		{
			currentLanguage = "EN";
		}
		for (int i = 0; i < _languages.Length; i++)
		{
			if (currentLanguage.Equals(_languages[i]))
			{
				// The lambda captures the loop variable i, but the break right after stops the
				// loop, so the callback still sees the matching index.
				LocalizationUtils.SwitchLanguage(_languages[i], delegate
				{
					CurrentLanguage = currentLanguage;
					_currentLanguageIndex = i;
					for (int j = 0; j < _languagesList.Count; j++)
					{
						// Only the chosen button keeps its active-state text visible.
						_languagesList[j].TextAct.gameObject.SetActive(j == _currentLanguageIndex);
					}
				});
				break;
			}
		}
	}

	public void CreateLanguageButtons()
	{
		_languagesList.Clear();
		for (int i = 0; i < _languages.Length; i++)
		{
			UILanguageButton uILanguageButton = Object.Instantiate(_languageButtonElement);
			uILanguageButton.transform.SetParent(_languagesGrid.transform, false);
			uILanguageButton.gameObject.name = _languages[i];
			uILanguageButton.SettingsWindow = this;
			uILanguageButton.TextAct.text = _languages[i];
			uILanguageButton.TextNonAct.text = _languages[i];
			uILanguageButton.TextAct.gameObject.SetActive(false);
			// A button starts in its active style only when its code equals the current language's
			// name, e.g. "EN".
			if (string.Equals(Language.CurrentLanguage().ToString(), _languages[i]))
			{
				uILanguageButton.TextAct.gameObject.SetActive(true);
			}
			uILanguageButton.AddListener();
			_languagesList.Add(uILanguageButton);
		}
	}

	private void CreateLanguageIcons()
	{
		// Guarded by _languageIconsCreated, so sprites load on the first open only.
		if (!_languageIconsCreated)
		{
			_languageIconsCreated = true;
			for (int i = 0; i < _languagesList.Count; i++)
			{
				// Sprite names are "icon_" plus the code, e.g. icon_EN, taken from the
				// LanguageIcons group of the commonresources bundle.
				_languagesList[i].FlagImage.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetResourceAsset<Sprite>("commonresources", "LanguageIcons", "icon_" + _languages[i]);
			}
		}
	}

	public void OnSwitchLanguage(string currentLanguage)
	{
		// Within this class CurrentLanguage is set only by the switch callback, so choosing the
		// language already applied just hides the grid.
		if (CurrentLanguage == currentLanguage)
		{
			EnableButtonLanguage(false);
			return;
		}
		OnButtonChangeLanguageSubmit(currentLanguage);
		EnableButtonLanguage(false);
	}

	public void DisableLanguageText()
	{
		if (_languagesList == null)
		{
			return;
		}
		for (int i = 0; i < _languagesList.Count; i++)
		{
			_languagesList[i].TextAct.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refreshes every label that depends on the current language.
	/// </summary>
	public void OnLanguageSwitch()
	{
		UpdateLanguageCodeText();
		UpdateFacebookButton();
		UpdateGpButton();
		UpdatePushesButton();
	}

	public void OnChangeNameButtonClick()
	{
		UIMainController.Instance.GetWindow<UIUserInputWindow>("UserInput").OpenPopup(null);
	}

	public void OnGetFbIdButtonClick()
	{
		// Copies the actual user ID to the clipboard and shows the CopyId notice, which a DOTween
		// delayed call closes after 2 seconds.
		UniClipboard.SetText(AppUtils.GetActualUserId());
		UIBaseWindow window = UIMainController.Instance.GetWindow("CopyId");
		window.OpenWindow();
		DOVirtual.DelayedCall(2f, delegate
		{
			window.CloseWindow();
		});
	}

	public void OnReportIssueButtonClick()
	{
		string recepient = "support@studio.example";
		string text = Language.Get("SettingsWindow.ReportIssueMail.Subject");
		int coins = MonoSingleton<StorageController>.Instance.Progress.Coins;
		int match3Level = MonoSingleton<StorageController>.Instance.Progress.Match3Level;
		// The mail body is built from the saved coin count and match-3 level.
		string body = AppUtils.GetReportIssueText(coins, match3Level);
		AppUtils.SendEmail(recepient, text, body);
	}

	public void OnRateUsButtonClick()
	{
		UIRateUsPopUp window = UIMainController.Instance.GetWindow<UIRateUsPopUp>("RateUs");
		window.OpenWindow();
		// SetData runs after OpenWindow and tags the popup as opened from settings.
		window.SetData(RateUsLocation.FromSettings);
	}

	public void OnVisitFacebookButtonClick()
	{
		// Unlike the other links, this one uses the default fullScreen setting.
		AppUtils.OpenLinkInNewTab("https://www.facebook.com/example-game-page/");
	}

	public void OnVisitYoutubeButtonClick()
	{
		AppUtils.OpenLinkInNewTab("https://www.youtube.com/channel/example-channel/", fullScreen: false);
	}

	public void OnVisitInstagramButtonClick()
	{
		AppUtils.OpenLinkInNewTab("https://www.instagram.com/example_game/", fullScreen: false);
	}

	public void OnVisitTwitterButtonClick()
	{
		AppUtils.OpenLinkInNewTab("https://twitter.com/example_game/", fullScreen: false);
	}

	public void OnPrivacyPolicyLinkClick()
	{
		AppUtils.OpenLinkInNewTab("https://www.studio.example/privacypolicy", fullScreen: false);
	}

	public void OnTermsLinkClick()
	{
		AppUtils.OpenLinkInNewTab("https://www.studio.example/terms", fullScreen: false);
	}

	private string GetVersionText()
	{
		int majorBundleVersionInt = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
		// Reads as the app version, then the build number in parentheses, then "bv=" and the major
		// bundle version.
		return $"{Application.version} ({ResourceManager.GetGeneralSettings().GetBuildNumber()}) bv={majorBundleVersionInt}";
	}

	private void UpdateFacebookButton()
	{
		if (MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
		{
			_fbButtonText.text = Language.Get("SettingsWindow.FBLogOut");
		}
		else
		{
			_fbButtonText.text = Language.Get("SettingsWindow.FBLogIn");
		}
	}

	private void UpdatePushesButton()
	{
		// The button is shown only when pushes can be configured, but its label is updated either
		// way.
		_goPushesButton.SetActive(MonoSingleton<RemoteNotifications>.Instance.IsPushesConfigurable());
		string key = ((!MonoSingleton<RemoteNotifications>.Instance.IsPushesEnabled()) ? "SettingsWindow.PushesOff" : "SettingsWindow.PushesOn");
		_pushesTextElement.text = Language.Get(key);
	}

	private void UpdateGpButton()
	{
		// Visible only on Android while signed in, since its only action is disconnecting.
		_gpButton.SetActive(Application.platform == RuntimePlatform.Android && SocialServices.SocialServicesPlatform.IsAuthenticated());
	}

	private void UpdateLanguageCodeText()
	{
		_languageCodeTextElement.text = Language.CurrentLanguage().ToString();
	}
}
