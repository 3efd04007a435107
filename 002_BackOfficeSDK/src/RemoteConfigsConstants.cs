/*
 * Remote-config server URLs, the "$" key under which the A/B sync counter arrives, and a user
 * agent string built on first call and then reused.
 */
using UnityEngine;

namespace BackOfficeSDK
{
	internal static class RemoteConfigsConstants
	{
		internal const string TEST_SERVER_URL = "https://ab-config-test.example/";
		internal const string PROD_SERVER_URL = "https://ab-config.example/";

		internal const string DEFAULT_CONFIG_KEY = "$";

		private static string _userAgentString = null;

		internal static string GetUserAgentString()
		{
			if (_userAgentString == null)
			{
				_userAgentString = $"BackOfficeSDK/{BackOffice.GetVersion()} Unity/{Application.unityVersion}";
			}

			return _userAgentString;
		}
	}
}
