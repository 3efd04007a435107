/*
 * Shares through Facebook Open Graph after making sure the current access token holds the
 * publish_actions permission. If the token has it, PublishOG runs at once. Otherwise the user is
 * asked to log in with that permission, and PublishOG runs only if that login was neither
 * cancelled nor failed. The login and graph-post handlers only log their results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

using Facebook.Unity;


public class FBSocialShareOGPlatform : FacebookSocialSharePlatform
{
    private const string PUBLISH_ACTIONS_PERMISSION = "publish_actions";

    public FBSocialShareOGPlatform()
    {
    }

    protected override void Share(SocialShareParams shareParams)
    {
        // Reads CurrentAccessToken directly, so this path expects a Facebook session to exist
        // already.
        if (AccessToken.CurrentAccessToken.Permissions.Contains(PUBLISH_ACTIONS_PERMISSION))
        {
            PublishOG(shareParams);
        }
        else
        {
            var permissions = new List<string>
            {
                PUBLISH_ACTIONS_PERMISSION
            };

            FB.LogInWithPublishPermissions(permissions,
                res =>
                {
                    OnLoginWithPublishPermissions(res);

                    // The login result is logged either way. A cancelled or failed login ends the
                    // share with no report to the caller.
                    if (!res.Cancelled && string.IsNullOrEmpty(res.Error))
                    {
                        PublishOG(shareParams);
                    }
                });
        }
    }

    [Obsolete]
    private void PublishOG(SocialShareParams shareParams)
    {
    }

    private void OnPostOpenGraphStory(IGraphResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            UnityEngine.Debug.Log("POST OG ERROR = " + result.Error);
        }
        else
        {
            UnityEngine.Debug.Log("POST OG RAW RESULT = " + result.RawResult);
        }
    }

    private void OnLoginWithPublishPermissions(ILoginResult result)
    {
        UnityEngine.Debug.Log("ACCESS TOKEN PRESENT = " + (AccessToken.CurrentAccessToken != null));
        if (!string.IsNullOrEmpty(result.Error))
        {
            UnityEngine.Debug.Log("LOGIN WITH PUBLISH PERMS ERROR = " + result.Error);
        }
        else
        {
            UnityEngine.Debug.Log("LOGIN WITH PUBLISH PERMS RAW RESULT = " + result.RawResult);
        }
    }
}
