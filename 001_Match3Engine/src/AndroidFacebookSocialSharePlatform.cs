/*
 * Shares a link on Android by firing an ACTION_SEND intent through the system chooser, then waits
 * in a coroutine until the app gets focus back before it allows another share. Share starts the
 * link coroutine through InvokeHelper, passing the localized title as the chooser title and the
 * built URI as the plain-text extra. The _isProcessing flag is the only thing that stops two
 * shares from overlapping. _isFocus ends the wait; it is inherited and set by
 * OnApplicationFocusCallback. In the editor no intent is sent, so the wait ends as soon as focus
 * is true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

public class AndroidFacebookSocialSharePlatform : NativeSocialSharePlatformBase
{
    private bool _isProcessing;

    protected override void Share(SocialShareParams shareParams)
    {
        // The empty callback means nothing follows the user's return, but onFocusBack is still
        // invoked through SafeCall.
        InvokeHelper.Invoke(ShareLinkCoroutine(shareParams.GetLocalizedTitle(), shareParams.GetURI(), () => { }));
    }

    private IEnumerator ShareLinkCoroutine(string title, string sharedUrl, UnityAction onFocusBack)
    {
        yield return new WaitForEndOfFrame();
        // A call made while another share is pending skips both the intent and the wait, yet still
        // reaches onFocusBack at the end.
        if (_isProcessing == false)
        {
            _isProcessing = true;
            
            if (! Application.isEditor)
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), sharedUrl);
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                
                // createChooser wraps the send intent together with the title, and the resulting
                // chooser intent is the one that gets started.
                AndroidJavaObject GetChooser = intentObject.CallStatic<AndroidJavaObject>("createChooser", intentObject, title);
                
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", GetChooser);
            }

            // Focus is lost when the chooser opens and comes back when the user returns, so the
            // flag clears only after that round trip. If focus is already true when the wait
            // begins, it ends at once.
            yield return new WaitUntil(() => _isFocus == true);
            _isProcessing = false;
        }

        onFocusBack.SafeCall();
    }

    private IEnumerator SharingCoroutineURLPicture(string title, string subject, string body, string imageURL)
    {
        yield return new WaitForEndOfFrame();
        if (!_isProcessing)
        {
            Debug.Log("start processing share");
            _isProcessing = true;
            
            if (! Application.isEditor)
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                intentObject.Call<AndroidJavaObject>("setType", "image/png");
                intentObject.Call<AndroidJavaObject>("putExtra",
                    intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
                intentObject.Call<AndroidJavaObject>("putExtra",
                    intentClass.GetStatic<string>("EXTRA_TITLE"), title);
                intentObject.Call<AndroidJavaObject>("putExtra",
                    intentClass.GetStatic<string>("EXTRA_TEXT"), body);
                AndroidJavaObject GetChooser = intentObject.CallStatic<AndroidJavaObject>("createChooser", intentObject,
                    title);

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", GetChooser);
            }
            
            yield return new WaitUntil(() => _isFocus == true);
            
            Debug.Log("end processing share");
            _isProcessing = false;
        }
    }

    private IEnumerator GetScreenShot(string path, UnityAction<Texture2D> texture = null)
    {
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }
        
        ScreenCapture.CaptureScreenshot(path);

        yield return new WaitUntil(() => System.IO.File.Exists(path));
        
        WWW www = new WWW("file://" + path);

        yield return www;
        texture.SafeCall(www.texture);
        www.Dispose();
    }
}
