/*
 * Sends a Facebook Graph API query with an HTTP method, an optional callback and optional form
 * data.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System.Security.Cryptography;

public interface IFBGraphAPIRequester
{
    void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null);
}
