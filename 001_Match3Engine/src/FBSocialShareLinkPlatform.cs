/*
 * Handles the results of a Facebook link share and of a publish-permission login. OnShareLink
 * reports each outcome to SocialController.OnShare, and only a result that is neither cancelled
 * nor carrying error text counts as Ok.
 */
using System;
using Facebook.Unity;

public class FBSocialShareLinkPlatform : FacebookSocialSharePlatform
{
	public FBSocialShareLinkPlatform()
	{
	}

	[Obsolete]
	protected override void Share(SocialShareParams shareParams)
	{
	}

	private void OnShareLink(IShareResult result, SocialShareParams shareParams)
	{
		// Checked first, so a cancelled result is reported as Cancelled even if its Error is also
		// set.
		if (result.Cancelled)
		{
			UnityEngine.Debug.Log("POST LINK CANCELLED = " + result.Error);
			MonoSingleton<SocialController>.Instance.OnShare(shareParams.GetShareType(), shareParams.GetShareId(), SocialShareResult.Cancelled);
			return;
		}

		if (!string.IsNullOrEmpty(result.Error))
		{
			UnityEngine.Debug.Log("POST LINK ERROR = " + result.Error);
			MonoSingleton<SocialController>.Instance.OnShare(shareParams.GetShareType(), shareParams.GetShareId(), SocialShareResult.Error);
			return;
		}

		UnityEngine.Debug.Log("POST LINK POST ID = " + result.PostId);
		UnityEngine.Debug.Log("POST LINK RAW RESULT = " + result.RawResult);
		MonoSingleton<SocialController>.Instance.OnShare(shareParams.GetShareType(), shareParams.GetShareId(), SocialShareResult.Ok);
	}

	/// <summary>
	/// Only logs the login outcome; it starts no share.
	/// </summary>
	private void OnLoginWithPublishPermissions(ILoginResult result)
	{
		UnityEngine.Debug.Log("ACCESS TOKEN STRIING = " + AccessToken.CurrentAccessToken.TokenString);
		if (!string.IsNullOrEmpty(result.Error))
		{
			UnityEngine.Debug.Log("LOGIN WITH PUBLISH PERMS ERROR = " + result.Error);
		}
		else
		{
			UnityEngine.Debug.Log("LOGIN WITH PUBLISH PERMS RAW RESULT = " + result.RawResult);
		}
	}
}
