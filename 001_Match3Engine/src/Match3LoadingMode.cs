/// <summary>
/// Loading mode for locations: its texts come from the locations-loading keys via Language.Get with
/// "Predefined", the start text using the ellipsis key, and its progress is fixed at 1.
/// </summary>
public class Match3LoadingMode : BaseLoadingMode
{
    public Match3LoadingMode()
    {
        return;
    }

    public override string GetLoadingEndAnimationText()
    {
        return Language.Get("LoadingScreen.LocationsLoading", "Predefined");
    }

    public override string GetLoadingStartAnimationText()
    {
        return Language.Get("LoadingScreen.LocationsLoading...", "Predefined");
    }

    public override float GetProgressValue()
    {
        return 1f;
    }
}
