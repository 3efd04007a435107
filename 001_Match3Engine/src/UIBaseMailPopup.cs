/*
 * Popup showing a mail. SetMail fills the sprite, title, numbered body lines, cost and button
 * text, then OpenPopup shows it. Continue fires the accepted callback once. With a coins reward it
 * plays the reward animation and then closes; otherwise it closes at once. _canPlayAnim is set on
 * open and limits continue to one run per opening. Closing clears the mail, fires any callback
 * still pending and stops the reward animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBaseMailPopup : UIPopupWindow
{
	public Image mailImage;

	public GameObject bubbleGO;

	public TMPro.TMP_Text titleTextElement;

	public TMPro.TMP_Text[] textElements;

	public TMPro.TMP_Text buttonTextElement;

	public RectTransform startPointOfCoinAnim;

	public GameObject goCost;

	public TMPro.TMP_Text costTextElement;

	protected Mail _mail;

	private bool _canPlayAnim;

	[SerializeField]
	private bool _dontUseNativeSize;

	[SerializeField]
	private string _buttonTextNoReward = "Ok";

	public TMPro.TMP_Text TitleText
	{
		set
		{
			// The setter swaps the referenced text element; it does not change any text.
			titleTextElement = value;
		}
	}

	public override void OpenWindow()
	{
		base.OpenWindow();
		_canPlayAnim = true;
	}

	public override void CloseWindow()
	{
		// After closing, _mail is null, so GetCurrentCoinsReward needs SetMail to run again first.
		_mail = null;
		// The callback is still pending here only if continue did not already fire it, since both
		// places null it after calling.
		if (_callback != null)
		{
			_callback(new PopupCallbackParameters
			{
				CallbackType = PopupCallbackType.Accepted
			});
			_callback = null;
		}
		base.CloseWindow();
		MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();
	}

	public void OpenMailPopup(Mail mail, System.Action<PopupCallbackParameters> callback)
	{
		// SetMail must run before OpenPopup so the popup opens with its fields already filled.
		SetMail(mail);
		OpenPopup(callback);
	}

	protected virtual void SetMail(Mail mail)
	{
		_mail = mail;
		if (mailImage != null)
		{
			mailImage.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetResourceAsset<Sprite>("commonresources", "MailSprites", _mail.UISpriteName, "png");
			if (!_dontUseNativeSize)
			{
				mailImage.SetNativeSize();
			}
			if ((bool)bubbleGO)
			{
				// The speech bubble shows only when a sprite was found for the mail.
				bubbleGO.SetActive(null != mailImage.sprite);
			}
		}
		if (titleTextElement != null)
		{
			titleTextElement.text = Language.Get(_mail.TitleTextKey, "Mails");
		}
		for (int i = 0; i < textElements.Length; i++)
		{
			// For text key K and three elements, keys K.0, K.1 and K.2 are tried in order; a
			// missing key blanks its element.
			string key = string.Format("{0}.{1}", _mail.MailTextKey, i);
			if (Language.Has(key, "Mails"))
			{
				string textToReplace = Language.Get(key, "Mails");
				textElements[i].text = TextUtils.ReplaceDialogueTextByUserInput(textToReplace);
			}
			else
			{
				textElements[i].text = string.Empty;
			}
		}
		CoinsReward currentCoinsReward = GetCurrentCoinsReward();
		SetupRewardEnabled(currentCoinsReward, currentCoinsReward != null);
	}

	private void SetupRewardEnabled(CoinsReward coinsReward, bool hasReward)
	{
		if (goCost != null)
		{
			goCost.SetActive(hasReward);
		}
		costTextElement.gameObject.SetActive(hasReward);
		// The mail's button text applies only when there is a reward; otherwise it is replaced by
		// _buttonTextNoReward.
		string text = string.IsNullOrEmpty(_mail.ButtonTextKey) ? string.Empty : Language.Get(_mail.ButtonTextKey, "Mails");
		if (hasReward)
		{
			costTextElement.text = coinsReward.GetAmount().ToString();
		}
		else
		{
			text = _buttonTextNoReward;
		}
		if (buttonTextElement != null)
		{
			buttonTextElement.text = text;
		}
	}

	public CoinsReward GetCurrentCoinsReward()
	{
		return _mail.GetRewardList().GetCoinsReward();
	}

	public void OnContinueButtonClick()
	{
		if (!_canPlayAnim)
		{
			return;
		}
		// The flag is cleared first, so a second click during the reward animation returns early.
		_canPlayAnim = false;
		if (_callback != null)
		{
			_callback(new PopupCallbackParameters
			{
				CallbackType = PopupCallbackType.Accepted
			});
			_callback = null;
		}
		CoinsReward currentCoinsReward = GetCurrentCoinsReward();
		if (currentCoinsReward != null)
		{
			MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(currentCoinsReward, startPointOfCoinAnim, null, delegate
			{
				CloseWindow();
			});
		}
		else
		{
			CloseWindow();
		}
	}
}
