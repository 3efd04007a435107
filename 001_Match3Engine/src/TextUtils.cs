/*
 * Text helpers for TextMesh Pro labels, countdown strings and dialogue placeholders. TextExt
 * switches a label to right-to-left and reshapes the value only when both the current language and
 * the value are Arabic. SecondsToText picks a localized format by the largest whole unit and shows
 * two units at most. ReplaceDialogueTextByUserInput swaps %name% tokens for stored player input.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public static class TextUtils
{
	public static void TextExt(this TMPro.TMP_Text textElement, string value)
	{
		if (LocalizationUtils.IsCurrentLanguageArabic() && LocalizationUtils.IsArabic(value))
		{
			textElement.isRightToLeftText = true;
			value = LocalizationUtils.FixArabicString(value, textElement.debug);
		}
		else
		{
			// Resetting the flag here stops a reused label from keeping right-to-left from an
			// earlier Arabic value.
			textElement.isRightToLeftText = false;
		}
		textElement.text = value;
	}

	public static string SecondsToText(int seconds)
	{
        #region 中文注释
        //1、参数类型参考msdn/TimeSpan 结构
        //http://msdn.microsoft.com/zh-cn/library/system.timespan.aspx
        #endregion
		var timeSpan = new TimeSpan(0, 0, seconds);
        #region 中文注释
        //1、结构介绍：TimeSpan,一段持续时间
        //2、生成格式化字符串：时间长于一天是：输出“%天%小时”
        #endregion
		if (timeSpan.TotalDays >= 1.0)
		{
            #region 中文注释
            //1、time.days：获取此实例的天数部分分量
            //2、time.hours：获取此实例的小时数部分分量
            #endregion
			return string.Format(Language.Get("TimerFormat.Days", "Common"), timeSpan.Days, timeSpan.Hours);
		}
		// For example, 3725 seconds is 1 h 2 min 5 s, so this branch formats Hours=1 and Minutes=2
		// and drops the seconds.
		if (timeSpan.TotalHours >= 1.0)
		{
			return string.Format(Language.Get("TimerFormat.Hours", "Common"), timeSpan.Hours, timeSpan.Minutes);
		}
		if (timeSpan.Minutes >= 1)
		{
			return string.Format(Language.Get("TimerFormat.Minutes", "Common"), timeSpan.Minutes, timeSpan.Seconds);
		}
		// Negative input also ends up here. For example, -90 gives Minutes=-1, which fails the
		// check above, so the output is Seconds=-30.
		return string.Format(Language.Get("TimerFormat.Seconds", "Common"), timeSpan.Seconds);
	}
	public static string GetEmptyTimeText()
	{
		return "---";
	}

	private static readonly Regex _dialogueRegex = new Regex("%(\\w+)%");

	#region 中文注释
    //1、MatchEvaluator：
    //对于符合此正则表达式模式的每个匹配项，Replace 方法都调用指定的处理程序，然后将处理结果返回给 Replace 方法，后者将该处理结果包括到匹配操作返回的字符串中。
    #endregion
	private static string EvaluateUserInput(Match match)
	{
		string value = match.Groups[1].Value;
		string userInput = MonoSingleton<GameController>.Instance.GetUserInput(value);
		// With no stored input, the token name replaces the whole token without its percent signs,
		// so %hero% becomes hero.
		return string.IsNullOrEmpty(userInput) ? value : userInput;
	}

	public static string ReplaceDialogueTextByUserInput(string dialogue)
	{
        return _dialogueRegex.Replace(dialogue, EvaluateUserInput);
	}
}
