/*
 * Platform stubs for browser queries: the focus and background calls do nothing and the
 * browser-info getters throw NotSupportedException. Only GetAppRequestIds does work, reading ids
 * from the query string.
 */
using UnityEngine;

public static class WebGLUtils
{
	public static void AppFocus()
	{
	}

	public static string GetBrowserVersion()
	{
		throw new System.NotSupportedException("Not supported on this platform");
	}

	public static string GetOperatingSystem()
	{
		throw new System.NotSupportedException("Not supported on this platform");
	}

	public static string GetUserAgentString()
	{
		throw new System.NotSupportedException("Not supported on this platform");
	}

	public static void RemoveBackground()
	{
	}

	#region 中文注释
	//获取URL上Request_ID有关的游戏参数
	#endregion
	public static string[] GetAppRequestIds()
	{
		var qs = AppUtils.GetQueryString();

		// Unescaping twice lets a doubly encoded query still match; %252C becomes %2C and then a
		// comma.
		qs = WWW.UnEscapeURL(qs);
		qs = WWW.UnEscapeURL(qs);
		Debug.Log(qs);
		var match = _requestIdRegex.Match(qs);
		if (match.Success)
		{
			return match.Groups[1].Value.Split(',');
		}

		// Returns null rather than an empty array when no request_ids parameter is found after an
		// ampersand. A parameter at the very start of the query has no ampersand and is not
		// matched.
		return null;
	}

	private static System.Text.RegularExpressions.Regex _requestIdRegex = new System.Text.RegularExpressions.Regex(
		 @"&request_ids=([\d,]+)");
}
