/*
 * Exposes the current Facebook access token's user id and token string as account credentials,
 * with Facebook as auth type.
 */
using Facebook.Unity;
using UnityEngine;

public class FacebookUserAccount : UserAccount
{
	public override string GetId()
	{
		return AccessToken.CurrentAccessToken.UserId;
	}

	public override string GetToken()
	{
		return AccessToken.CurrentAccessToken.TokenString;
	}

	/// <summary>
	/// Active state comes from the friends platform's login check, not from the access token.
	/// </summary>
	public override bool IsActive()
	{
		return SocialController.Instance.FriendsPlatform.IsLoggedIn();
	}

	public override string GetServerAuthType()
	{
		return "Facebook";
	}
}
