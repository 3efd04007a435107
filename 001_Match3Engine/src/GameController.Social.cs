/*
 * GameController's social parts: the friends and invitations (Invite), the invitation campaign
 * (a game unit: it asks the game server for the campaign and offers the invite popup), and the
 * achievements (SocialServices: its settings, and the platform's sign-in of a player who signed in before).
 */
public partial class GameController
{
	public InviteController Invite { get; private set; }

	partial void CreateSocialParts()
	{
		Invite = new InviteController();
		_units.Add(new Assets.Scripts.Controllers.Game.InvitationController());
		SocialServices.Init();
		SocialServices.SocialServicesPlatform.Authenticate();
	}
}
