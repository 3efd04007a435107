/*
 * Checks reachability by fetching a URL within a timeout, and loads a profile picture for a user
 * id as a sprite; both report their results through callbacks. The reachability check runs as a
 * coroutine on the singleton instance, so the instance is fetched first. The avatar loader
 * is a static coroutine that the caller must start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class NetworkUtilities : MonoSingleton< NetworkUtilities > {
    public static void CheckFBInternetConnection( Action< bool > callback ) {
        var instance = Instance;
        instance.CheckInternetConnection("https://m.facebook.com/", 5, callback);
    }

    public void CheckInternetConnection( string url, int timeout, Action< bool > callback ) {
        StartCoroutine( CheckInternetConnectionCoroutine( url, timeout, callback ) );
    }

    IEnumerator CheckInternetConnectionCoroutine( string url, int timeout, Action< bool > callback ) {
        float startTime = Time.time;
        WWW www = new WWW( url );

        // Polls once per frame until the request finishes or until timeout seconds of scaled game
        // time have passed.
        while ( !www.isDone && Time.time < startTime + timeout ) {
            yield return null;
        }

        if( ResourceManager.GetGeneralSettings().DebugMode && ! string.IsNullOrEmpty( www.error ) )
            Debug.LogError( "DOWNLOAD FROM https://m.facebook.com/ FAILED " + www.error );
            
        // Success means the request finished with no error. For example, with a timeout of 5 and
        // no reply after 5 seconds, the callback receives false.
        callback.Invoke( www.isDone && www.error == null );
        www.Dispose();

    }
    
    public static IEnumerator LoadFBAvatar( int imageSize, string fbId, Action< Sprite > callback ) {
        string avatarUrlFormat = "https://graph.facebook.com/{0}/picture?type=square&height={1}&width={2}";
        string avatarUrl = String.Format(avatarUrlFormat,fbId, imageSize, imageSize);
        UnityWebRequest req = UnityWebRequest.Get( avatarUrl );
        yield return req.SendWebRequest();

        if( req.isNetworkError == false ){
            // Avatar image does not exist
            if (req.responseCode == 404 || req.responseCode == 403) {
                Debug.LogFormat("Error: {0}", req.responseCode);
                req.Dispose();
                yield break;
            }
            
            // LoadImage replaces this size and format with those of the downloaded image, so
            // imageSize only shapes the request URL.
            Texture2D texture = new Texture2D(imageSize, imageSize, TextureFormat.DXT1, false);
            texture.LoadImage(req.downloadHandler.data);
            // The sprite covers the whole texture, with its pivot at the center.
            Sprite avatarImageSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            
            callback.Invoke(avatarImageSprite);
        } else {
            // On a network error the callback is never invoked.
            Debug.LogFormat( "Error: {0}", req.error );
        }
        req.Dispose();
    }
}
