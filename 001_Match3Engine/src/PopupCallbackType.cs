/// <summary>
/// Result a popup callback reports: none, accepted, denied or skip.
/// </summary>
public enum PopupCallbackType
{
    None,
    Accepted,
    Denied,
    Skip
}
