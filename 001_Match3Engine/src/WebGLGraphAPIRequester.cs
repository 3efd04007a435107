/*
 * Runs Graph API GET queries in WebGL builds as WWW requests carrying the current access token,
 * and hands each response to the callback as a WebGLGraphResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class WebGLGraphAPIRequester : MonoBehaviour, IFBGraphAPIRequester
{
    public const string FB_GRAPH_API_URL = "https://graph.facebook.com/v2.6";

    public void API(
            string query,
            HttpMethod method,
            FacebookDelegate<IGraphResult> callback = null,
            IDictionary<string, string> formData = null)
    {
        string url = FB_GRAPH_API_URL + query;

        // The token goes on as a query parameter: after & when the query already has parameters,
        // otherwise after ?&. For example, /me/permissions gains ?&access_token= followed by the
        // token.
        url += url.Contains("?") ? "&access_token=" : "?&access_token=";
        url += AccessToken.CurrentAccessToken.TokenString;

        // Only GET is handled; any other method throws NotSupportedException.
        if (method == HttpMethod.GET)
            StartCoroutine(GetCoroutine(url, callback));
        else
            throw new NotSupportedException("Http method " + method + " is not supported!");
    }

    private IEnumerator GetCoroutine(string url, FacebookDelegate<IGraphResult> callback = null)
    {
        WWW www = new WWW(url);
        yield return www;

        if (callback != null)
        {
            WebGLGraphResult result = new WebGLGraphResult(www.text, www.error);
            callback(result);
        }
        www.Dispose();
    }
}
