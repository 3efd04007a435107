/*
 * Reads Android platform data through Unity's Java bridge. GetInstallReferrer fetches the install
 * referrer once, forwards it to the Adjust SDK and caches it in static fields. GetAndroidOSVersion
 * extracts the version number from SystemInfo.operatingSystem.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public static class AndroidUtils
{
	private static Regex _osVersionRegex = new Regex(@"Android OS (\d+\.\d+(\.\d+)?)");

	private static bool _installReferrerReceived;
	private static string _installReferrer;

	public static string GetInstallReferrer()
	{
		if (!_installReferrerReceived)
		{
			// The flag is set before the Java calls, so the lookup runs at most once even if one
			// of those calls throws. Later calls return the cached value, which may be null.
			_installReferrerReceived = true;

			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaClass referrerReceiver = new AndroidJavaClass("play.war.backoffice.utilities.ReferrerReceiver");
			_installReferrer = referrerReceiver.CallStatic<string>("getReferrer", currentActivity);

			AndroidJavaClass javaAdjust = new AndroidJavaClass("com.adjust.sdk.Adjust");
			AndroidJavaObject adjustInstance = javaAdjust.CallStatic<AndroidJavaObject>("getDefaultInstance");

			adjustInstance.Call("sendReferrer", _installReferrer);
		}

		Debug.LogFormat("GET INSTALL REFERRER {0}", _installReferrer ?? "null");

		return _installReferrer;
	}

	public static string GetAndroidOSVersion()
	{
		var os = SystemInfo.operatingSystem;
		var match = _osVersionRegex.Match(os);
		if (match.Success)
		{
			// For "Android OS 9.1 / API-28" group 1 is "9.1". Without a match, the whole
			// operatingSystem string is returned.
			os = match.Groups[1].Value;
		}

		return os;
	}
}
