/*
 * Account from the social services platform: the local user id serves as both id and token, and it
 * is active while the platform reports authentication.
 */
using GooglePlayGames;
using static SocialServices;

public class SocialServicesUserAccount : UserAccount
{
	public override string GetId()
	{
		return SocialServicesPlatform.GetLocalUserId();
	}

	public override string GetToken()
	{
		return SocialServicesPlatform.GetLocalUserId();
	}

	public override bool IsActive()
	{
		return SocialServicesPlatform.IsAuthenticated();
	}
}
