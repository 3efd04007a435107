/// <summary>
/// Progress bits, one per value, so Started | Fue equals 5 when combined.
/// </summary>
public enum PartsFlags
{
    None = 0,
    Started = 1 << 0,
    ServerSettingsHasBeenLoadedOnce = 1 << 1,
    Fue = 1 << 2,
    EverWon = 1 << 3,
    ShowUp = 1 << 4,
    ShowCutScene = 1 << 5
}
