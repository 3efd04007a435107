/// <summary>
/// Where the rate-us prompt was opened: from a popup or from settings.
/// </summary>
public enum RateUsLocation
{
    FromPopup,
    FromSettings
}
