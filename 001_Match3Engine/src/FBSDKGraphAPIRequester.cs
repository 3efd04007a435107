/*
 * Graph API requests on native platforms are passed unchanged to the Facebook SDK's FB.API call.
 */
using System.Collections.Generic;
using Facebook.Unity;

public class FBSDKGraphAPIRequester : IFBGraphAPIRequester
{
    public void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null,
        IDictionary<string, string> formData = null)
    {
        FB.API(query, method, callback, formData);
    }
}
