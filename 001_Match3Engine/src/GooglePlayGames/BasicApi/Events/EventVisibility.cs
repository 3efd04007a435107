/*
 * Visibility values start at 1, so zero, the default, names no member.
 */
namespace GooglePlayGames.BasicApi.Events {
    public enum EventVisibility {
        Hidden = 1,
        Revealed = 2,
    }
}
