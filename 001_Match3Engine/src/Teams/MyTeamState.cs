/*
 * What the game knows of the player's team: Undefined until the server has answered (or after it
 * failed to), then NoTeam or InTeam.
 */
namespace Teams
{
    public enum MyTeamState
    {
        Undefined,
        NoTeam,
        InTeam,
    }
}
