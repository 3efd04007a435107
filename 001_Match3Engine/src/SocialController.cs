/*
 * Persistent single entry point for social sharing that survives scene loads. Init creates the
 * Facebook friends platform, the Facebook link-share platform and the Android native-share
 * platform. Share shares only when the player is already logged in and returns whether it did;
 * ShareWithLogin logs in first when needed. OnShare receives each outcome: it notifies open
 * windows on success, opens the lost-connection dialog on error, and tracks every outcome in
 * analytics when that controller exists.
 */
using UnityEngine;

public class SocialController : MonoSingleton<SocialController>
{
	private FacebookSocialPlatform _socialFBPlatform;
	private ISocialSharePlatform _socialSharePlatform;
	private NativeSocialSharePlatformBase _nativeSharePlatform;
	/// <summary>
	/// One cached args object is reused for every success notification.
	/// </summary>
	private UIEventsArgs _cachedUIEventAtgs = new UIEventsArgs {eventType = UIEventType.SocialPostShared};

	public SocialController()
	{
	}

	protected override void Init()
	{
		base.Init();

		DontDestroyOnLoad(this);
		_socialFBPlatform = new FacebookSocialPlatform();
		_socialSharePlatform = new FBSocialShareLinkPlatform();
		_nativeSharePlatform = new AndroidFacebookSocialSharePlatform();
	}

    public void OnApplicationFocus(bool focus)
    {
        // Before Init the native platform is null, so the focus event is dropped.
        if (_nativeSharePlatform == null)
        {
            return;
        }
        // Forwarding Unity's focus event is what lets the native coroutine detect the return from
        // the share sheet.
        _nativeSharePlatform.OnApplicationFocusCallback(focus);
    }

    //===================================== Social Work API =====================================

    public FacebookSocialPlatform FriendsPlatform
	{
		get { return _socialFBPlatform; }
	}

	public void ShareNative(SocialShareType type, string id)
	{
		if (_nativeSharePlatform.IsShareAvailable(type))
			_nativeSharePlatform.Share(type, id);
	}

	public bool Share(SocialShareType type, string id)
	{
		var isLoggedIn = _socialFBPlatform.IsLoggedIn();
		if (isLoggedIn)
		{
			_socialSharePlatform.Share(type, id);
		}

		return isLoggedIn;
	}

	public bool IsShareAvailable(SocialShareType type)
	{
		return _socialSharePlatform.IsShareAvailable(type);
	}

	public void ShareWithLogin(SocialShareType type, string id = "")
	{
		if (!_socialSharePlatform.IsShareAvailable(type))
		{
			return;
		}

		var isLoggedIn = _socialFBPlatform.IsLoggedIn();

		if (isLoggedIn)
		{
			_socialSharePlatform.Share(type, id);
		}
		else
		{
			// type and id are captured, so the same share runs once Login invokes its callback.
			_socialFBPlatform.Login(() => { _socialSharePlatform.Share(type, id); });
		}
	}

	public void OnShare(SocialShareType type, string id, SocialShareResult result)
	{
		if (result == SocialShareResult.Ok)
		{
			UIMainController.Instance.NotifyActiveWindows(_cachedUIEventAtgs);
		}
		if (result == SocialShareResult.Error)
		{
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", null, new object[] { TypeMessage.ActionRequireNetwork });
		}
		if (MonoSingleton<AnalyticsController>.HasInstance)
		{
			MonoSingleton<AnalyticsController>.Instance.TrackShare(type, id, result == SocialShareResult.Ok);
		}
	}
}
