/// <summary>
/// Reminder with a key that decides whether it should be displayed.
/// </summary>
public interface IReminder
{
    string GetKey();
    bool ShouldDisplay();
}
