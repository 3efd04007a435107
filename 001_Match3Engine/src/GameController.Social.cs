/*
 * GameController's social parts: the friends and invitations (Invite).
 */
public partial class GameController
{
	public InviteController Invite { get; private set; }

	partial void CreateSocialParts()
	{
		Invite = new InviteController();
	}
}
