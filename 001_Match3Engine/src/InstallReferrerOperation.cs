/*
 * Load step that reads the install referrer and stores its source in a static field. It completes
 * when the referrer arrives or after a ten-second timer, whichever happens first.
 */
using UnityEngine;
using WSDK.Core.Utils;
using WSDK.Referrals;

public class InstallReferrerOperation : GameLoadOperation
{
    public static string installReferrerSource;

    /// <summary>
    /// Makes sure CompleteOperation runs once, even though both the timer and the referrer callback
    /// call OnOk.
    /// </summary>
    private bool _isCalled;
    public override void Do()
    {
        InvokeHelper.Invoke(()=>OnOk(), 10f, false);
        
        RefferalsManager.GetInstance().GetInstallReferrer(referrer =>
        {
            string source = string.Empty;
            // The referrer is a query string, so it is placed after "?" in a URL for UrlUtils to
            // split.
            var parseQueryParams = UrlUtils.GetParamsFromURI($"http://example.com?{referrer}");

            // A utm_medium of "organic" takes priority over utm_source. If neither is present, the
            // source stays empty.
            if (parseQueryParams.ContainsKey("utm_medium") && parseQueryParams["utm_medium"] == "organic")
            {
                source = parseQueryParams["utm_medium"];
            }
            else if (parseQueryParams.ContainsKey("utm_source"))
            {
                source = parseQueryParams["utm_source"];
            }
            Debug.LogError("installReferrerSource" + installReferrerSource);
            installReferrerSource = source;
            OnOk();
        });
    }

    private void OnOk()
    {
        if (_isCalled)
        {
            return;
        }
        _isCalled = true;
        CompleteOperation();
    }
}
