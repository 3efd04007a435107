/*
 * Shows a hidden Facebook login reminder button only when the social platform raises its reminder
 * event, and keeps it for a configured time. Awake hides the button and subscribes to the
 * reminder. ActivateButton reveals it, subscribes to login results and schedules the object's
 * destruction. A successful login hides it early, and OnDestroy removes whichever subscriptions
 * were made.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FbLoginButton : MonoBehaviour
{
	public FacebookSocialPlatform.FbLoginRewardedType RewardedType
	{
		get
		{
			return this._rewardedType;
		}
		set
		{
			this._rewardedType = value;
		}
	}

	private void Awake()
	{
		this._button = GetComponent<Button>();
		this._image = GetComponent<Image>();
		// The reminder subscription is made before the object is deactivated, and it is what later
		// turns the button back on.
		MonoSingleton<SocialController>.Instance.FriendsPlatform.OnCallFbReminder += this.ActivateButton;
		this._button.enabled = false;
		this._image.enabled = false;
		base.gameObject.SetActive(false);
	}

	public void ClickButtonAction()
	{
		MonoSingleton<SocialController>.Instance.FriendsPlatform.LoginToFbWithInternetChecking(this._rewardedType, null);
	}

	public void ActivateButton()
	{
		this._button.enabled = true;
		this._image.enabled = true;
		base.gameObject.SetActive(true);
		this._isSubscridedToFbCb = true;
		MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin += this.FbLoginCallBack;
		var num = ResourceManager.GetGameSettings().facebook_reminder_button_lifetime;
		// Destroy with a delay takes seconds, so the setting is the button's visible lifetime in
		// seconds.
		UnityEngine.Object.Destroy(base.gameObject, num);
	}

	public void FbLoginCallBack(bool succes)
	{
		if (succes)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		if (MonoSingleton<SocialController>.HasInstance)
		{
			MonoSingleton<SocialController>.Instance.FriendsPlatform.OnCallFbReminder -= this.ActivateButton;
		}
		// Set only once ActivateButton has subscribed to login results, so a button that was never
		// shown does not unsubscribe from them.
		if (this._isSubscridedToFbCb)
		{
			MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= this.FbLoginCallBack;
		}
	}

	[SerializeField]
	private FacebookSocialPlatform.FbLoginRewardedType _rewardedType;

	private Button _button;

	private Image _image;

	private bool _isSubscridedToFbCb;
}
