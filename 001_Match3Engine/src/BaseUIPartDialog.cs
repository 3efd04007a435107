/// <summary>
/// A special event's part dialog, shown with another dialog (the points won or lost, a level's
/// result). It opens as BaseDialogEventDialog does, with the event as its first value.
/// </summary>
public class BaseUIPartDialog : BaseDialogEventDialog
{
}
