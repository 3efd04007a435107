/// <summary>
/// Native share base that records app focus for subclasses waiting on the user's return, and builds
/// its parameters with GetNativeShareParams, which adds the URI format and the Common sheet.
/// </summary>
public abstract class NativeSocialSharePlatformBase : FacebookSocialSharePlatform
{
    protected bool _isFocus;

    protected NativeSocialSharePlatformBase()
    {

    }

    public virtual void OnApplicationFocusCallback(bool isFocused)
    {
        _isFocus = isFocused;
    }

    public override void Share(SocialShareType type, string id)
    {
        SocialSettings s = ResourceManager.GetSocialSettings();
        var p = s.GetNativeShareParams(type, id);
        Share(p);
    }
}
