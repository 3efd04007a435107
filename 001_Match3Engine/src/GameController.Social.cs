/*
 * GameController's social parts: the friends and invitations (Invite), and the invitation campaign
 * (a game unit: it asks the game server for the campaign and offers the invite popup).
 */
public partial class GameController
{
	public InviteController Invite { get; private set; }

	partial void CreateSocialParts()
	{
		Invite = new InviteController();
		_units.Add(new Assets.Scripts.Controllers.Game.InvitationController());
	}
}
