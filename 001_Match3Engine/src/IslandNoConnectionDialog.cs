/*
 * The dialog that tells the player an event needs a connection (opened from an event's icon while
 * the game server or the device is offline).
 */
public class IslandNoConnectionDialog : BaseDialog
{
}
