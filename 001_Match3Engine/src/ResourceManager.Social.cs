/*
 * The social features' settings that ResourceManager hands out: sharing and the invite links' texts,
 * each loaded once like the rest.
 */
using Assets.Scripts.Settings;

public static partial class ResourceManager
{
    private static SocialSettings _socialSettings;
    private static InviteLinkLocalizationController _inviteLinkLocalizationController;

    public static SocialSettings GetSocialSettings()
    {
        return Get(ref _socialSettings, nameof(SocialSettings));
    }

    public static InviteLinkLocalizationController GetInviteLinkLocalizationController()
    {
        return Get(ref _inviteLinkLocalizationController, nameof(InviteLinkLocalizationController));
    }
}
