/// <summary>
/// Dialog whose InviteFriends action requests an invite-friends share with an empty string
/// argument, and it does not close.
/// </summary>
public class InviteFriendsDialog : BaseDialog
{
    public void InviteFriends()
    {
        MonoSingleton<SocialController>.Instance.ShareWithLogin(SocialShareType.InviteFriends, string.Empty);
    }
}
