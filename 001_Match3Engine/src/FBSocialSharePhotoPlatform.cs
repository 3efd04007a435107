/*
 * Posts a share image with a caption to the player's Facebook photos. Share checks the access
 * token for publish_actions and, if it is missing, requests it through a login whose success
 * starts the upload. ShareImage runs a coroutine that downloads the image from its URL, re-encodes
 * it as PNG, and sends it with the title and body as a multipart form to me/photos.
 * OnPostToFacebook only logs the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

using Facebook.Unity;


public class FBSocialSharePhotoPlatform : FacebookSocialSharePlatform
{
    private const string PUBLISH_ACTIONS_PERMISSION = "publish_actions";

    public FBSocialSharePhotoPlatform()
    {
    }

    protected override void Share(SocialShareParams shareParams)
    {
        // share picture
        if (AccessToken.CurrentAccessToken.Permissions.Contains(PUBLISH_ACTIONS_PERMISSION))
        {
            ShareImage(shareParams);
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

                    if (!res.Cancelled && string.IsNullOrEmpty(res.Error))
                    {
                        ShareImage(shareParams);
                    }
                });
        }
    }

    private void ShareImage(SocialShareParams shareParams)
    {
        InvokeHelper.Invoke(ShareImageCoroutine(shareParams));
    }

    private IEnumerator ShareImageCoroutine(SocialShareParams shareParams)
    {
        WWW wwwLoadTexture = new WWW(shareParams.GetImageURL());
        yield return wwwLoadTexture;
        Texture2D texture = new Texture2D(2, 2);
        bool loaded = string.IsNullOrEmpty(wwwLoadTexture.error) && texture.LoadImage(wwwLoadTexture.bytes);
        wwwLoadTexture.Dispose();
        // A failed download ends the coroutine with an error log, and no post is made.
        if (!loaded)
        {
            Object.Destroy(texture);
            Debug.LogError("Texture not loaded! " + shareParams.GetImageURL());
            yield break;
        }

        byte[] encodedTexture = texture.EncodeToPNG();
        // Only the PNG bytes are needed from here on, and Unity textures are not freed by garbage
        // collection, so the texture is destroyed right away.
        Object.Destroy(texture);

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", encodedTexture, shareParams.GetImageName(), "image/png");
        // Title and body are joined with a newline into the single message field; for example,
        // title "Level 5" and body "Beat it!" become "Level 5\nBeat it!".
        wwwForm.AddField("message", shareParams.GetLocalizedTitle() + "\n" + shareParams.GetLocalizedBody());
        FB.API("me/photos", HttpMethod.POST, OnPostToFacebook, wwwForm);
    }

    private void OnPostToFacebook(IGraphResult result)
    {
        // Checked before Error, so a cancelled post logs only the cancellation.
        if (result.Cancelled)
        {
            Debug.Log("POSt /me/photos CANCELLED");
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("POST /me/photos ERROR: " + result.Error);
            return;
        }

        Debug.Log("POST /me/photos RESULT: " + result.RawResult);
    }

    private void OnLoginWithPublishPermissions(ILoginResult result)
    {
        UnityEngine.Debug.Log("ACCESS TOKEN STRIING = " + AccessToken.CurrentAccessToken.TokenString);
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
