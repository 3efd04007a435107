/*
 * The reminders' settings (RemindersLocalSettings).
 */
public interface IRemindersSettings
{
}
