/*
 * Small helpers of the app: the graphics variant that suits the screen (HD when the
 * shorter side of the screen has at least HDMinScreenSide pixels, else SD), and the links, e-mails and
 * Facebook shares, which open through the system (Application.OpenURL). LogToUnityServer writes a
 * message for the developers to the log; it sends nothing anywhere. The query string and the invite
 * button belong to a web page that hosts the game; a player that runs in no page has neither. The
 * player's id and the report of an issue stand in AppUtils.Server.cs.
 */
using System;
using UnityEngine;

public static partial class AppUtils
{
	private const int HDMinScreenSide = 720;

	public static AssetBundlesVariant GetAssetBundleVariant()
	{
		int shorterSide = Mathf.Min(Screen.width, Screen.height);
		return shorterSide >= HDMinScreenSide ? AssetBundlesVariant.GraphicsHD : AssetBundlesVariant.GraphicsSD;
	}

	/// <summary>
	/// The query string of the page that hosts the game; empty when no page hosts it.
	/// </summary>
	public static string GetQueryString()
	{
		return string.Empty;
	}

	/// <summary>
	/// The invite button sits on the page that hosts the game; without a page it is only logged.
	/// </summary>
	public static void ShowInviteButton()
	{
		Debug.Log("AppUtils: invite button shown");
	}

	/// <summary>
	/// Opens Facebook's share page with the title and body as the quote and the image URL as the link.
	/// </summary>
	public static void FeedToFacebook(string title, string body, string imageUrl)
	{
		string quote = string.IsNullOrEmpty(body) ? title : title + "\n" + body;
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Escape(imageUrl) + "&quote=" + Escape(quote));
	}

	/// <summary>
	/// Opens the link. Unless the game may stay full screen, it leaves full screen first so that the
	/// new page shows.
	/// </summary>
	public static void OpenLinkInNewTab(string url, bool fullScreen = true)
	{
		if (!fullScreen && Screen.fullScreen)
		{
			Screen.fullScreen = false;
		}
		Application.OpenURL(url);
	}

	/// <summary>
	/// Opens a new e-mail to the recipient with the subject and body filled in.
	/// </summary>
	public static void SendEmail(string recipient, string subject, string body)
	{
		Application.OpenURL("mailto:" + recipient + "?subject=" + Escape(subject) + "&body=" + Escape(body));
	}

	/// <summary>
	/// Writes a message for the developers to the log.
	/// </summary>
	public static void LogToUnityServer(string message)
	{
		Debug.LogWarning("[LogToUnityServer] " + message);
	}

	private static string Escape(string value)
	{
		return Uri.EscapeDataString(value ?? string.Empty);
	}
}
