/*
 * The player's credentials on the game server. Logging in uses the account that
 * UserAccountController reports (the device, or Facebook once the player has logged in there); the
 * login gives back a session and the player's account id, which later requests use. A request
 * carries one of them in its Authorization header as "<type> <value>".
 */
public class GameServerAccount : IGameServerCredentials
{
    /// <summary>
    /// The session from the last login; null until the server has answered one.
    /// </summary>
    public string SessionId { get; set; }

    /// <summary>
    /// The player's account id on the game server; null until the server has answered a login.
    /// </summary>
    public string UserId { get; set; }

    public bool IsAuthorized(GameServerAuthType authType)
    {
        switch (authType)
        {
            case GameServerAuthType.Session:
                return !string.IsNullOrEmpty(SessionId);
            case GameServerAuthType.Device:
                return true;
            case GameServerAuthType.Facebook:
                return ConstantsNetwork.FACEBOOK_AUTH.Equals(UserAccountController.Instance.GetServerAuthType());
            default:
                return false;
        }
    }

    public string GetAuthorizationString(GameServerAuthType authType)
    {
        if (authType == GameServerAuthType.Session)
        {
            return ConstantsNetwork.SESSION_AUTH + " " + SessionId;
        }
        return authType + " " + UserAccountController.Instance.GetActualUserToken();
    }
}
