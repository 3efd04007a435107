/// <summary>
/// Generic loading mode whose start and end texts are localized through Language.Get with the
/// "Predefined" argument, and whose progress is always 1.
/// </summary>
public class DefaultLoadingMode : BaseLoadingMode
{
    public DefaultLoadingMode()
    {
        return;
    }

    public override string GetLoadingEndAnimationText()
    {
        return Language.Get("LoadingScreen.Loading", "Predefined");
    }

    public override string GetLoadingStartAnimationText()
    {
        return Language.Get("LoadingScreen.Loading...", "Predefined");
    }

    public override float GetProgressValue()
    {
        return 1f;
    }
}
