/*
 * Shares on WebGL by passing the localized title, body and image URL to AppUtils.FeedToFacebook.
 */
using UnityEngine;

public class WebGLFacebookSocialSharePlatform : NativeSocialSharePlatformBase
{
    protected override void Share(SocialShareParams shareParams)
    {
        AppUtils.FeedToFacebook(shareParams.GetLocalizedTitle(),
            shareParams.GetLocalizedBody(),
            shareParams.GetImageURL());
    }
}
