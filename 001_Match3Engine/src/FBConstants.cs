/// <summary>
/// Index constants for choosing a Facebook app id per environment; all three hold 0, so every
/// environment selects the same entry.
/// </summary>
public static class FBConstants
{
    public const int DEV_FB_APP_ID_INDEX = 0;
    public const int PROD_FB_APP_ID_INDEX = 0;
    public const int STAGING_FB_APP_ID_INDEX = 0;
}
