/*
 * Constants for the Dorbero ID client: its version, cache version, server URLs, numeric server
 * error codes and the service type names used in account links, plus a user agent string.
 */
using UnityEngine;

namespace BackOfficeSDK
{
	public static class DorberoIdConstants
	{
		public const string DORBERO_ID_VERSION = "1.3.2";
		
		public const int CACHE_VERSION = 2;

		internal const string TEST_SERVER_URL = "https://id-test.example/";
		internal const string PROD_SERVER_URL = "https://id.example/";

		internal const int ERROR_INVALID_INPUT = 1;
		internal const int ERROR_REQUEST_EXPIRED = 2;
		internal const int ERROR_CODE_NOT_VALID = 3;
		internal const int ERROR_CODE_EXPIRED = 4;
		internal const int ERROR_APP_ID_NOT_VALID = 5;
		internal const int ERROR_FACEBOOK_TOKEN_IS_NOT_VALID = 6;
		internal const int ERROR_INVALID_OR_EXPIRED_TOKEN = 7;
		internal const int ERROR_ANOTHER_SERVICE_ACCOUNT_LINKED = 8;
		internal const int ERROR_SERVICE_ACCOUNT_ALREADY_LINKED_TO_ANOTHER_USER = 9;
		internal const int ERROR_APPLE_TOKEN_IS_NOT_VALID = 10;
		internal const int ERROR_GOOGLE_TOKEN_IS_NOT_VALID = 20;

		/// <summary>
		/// These names are the type values compared against account links; Account uses the same
		/// "facebook" and "googleplay" strings.
		/// </summary>
		internal const string SERVICE_TYPE_FACEBOOK = "facebook";
		internal const string SERVICE_TYPE_APPLE_ID = "appleid";
		internal const string SERVICE_TYPE_GOOGLE = "google";
		internal const string SERVICE_TYPE_GAME_CENTER = "gamecenter";
		internal const string SERVICE_TYPE_GOOGLE_PLAY = "googleplay";

		private static string _userAgentString = null;

		internal static string GetUserAgentString()
		{
			// Built on first call and reused, in the form DorberoID/1.3.2 BackOfficeSDK/<sdk
			// version> Unity/<engine version>.
			if (_userAgentString == null)
			{
				_userAgentString = $"DorberoID/{DORBERO_ID_VERSION} BackOfficeSDK/{BackOffice.GetVersion()} Unity/{Application.unityVersion}";
			}
			return _userAgentString;
		}
	}
}
