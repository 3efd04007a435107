/// <summary>
/// How a special event's window or dialog is opened: the key of the window that opened it, whether
/// the event's values changed, and whether it opened by itself rather than by the player.
/// </summary>
public class UISpecialEventParams
{
    public string invokerKey;

    public bool changed;

    public bool auto;
}
