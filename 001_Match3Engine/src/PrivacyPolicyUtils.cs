/*
 * Shows a privacy-policy consent dialog once per device and stores acceptance in PlayerPrefs.
 * TryShowPrivacyPolicy checks the stored flag. If the flag is unset, it picks localized title,
 * button and body text for new or returning users, fills the body with two anchor tags from
 * PackingLink, and passes everything to ShowPrivacyPolicy. In the dialog, result 0 opens the
 * policy page and shows the dialog again. Only result 1 sets the flag and runs the callback. When
 * the flag is already set, the callback runs at once and no dialog appears.
 */
using UnityEngine;
using System;

public static class PrivacyPolicyUtils
{
	/// <summary>
	/// Holds int 1 for accepted. A missing key reads as 0, so a fresh install counts as not shown,
	/// and any stored value other than 1 does too.
	/// </summary>
	private static string PLAYER_PREFS_IS_PRIVACY_POLICY_SHOWN = "privacy_policy_checked";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_TITLE_NEW_USER = "PrivacyPolicy.Title.NewUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_TITLE_OLD_USER = "PrivacyPolicy.Title.OldUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_BUTTON_NEW_USER = "PrivacyPolicy.Button.NewUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_BUTTON_OLD_USER = "PrivacyPolicy.Button.OldUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_BODY_NEW_USER = "PrivacyPolicy.Body.NewUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_BODY_OLD_USER = "PrivacyPolicy.Body.OldUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_LINK_WORD_NEW_USER = "PrivacyPolicy.LinkWord.NewUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_LINK_WORD_OLD_USER = "PrivacyPolicy.LinkWord.OldUser";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_MORE_BUTTON = "PrivacyPolicy.MoreButton";
	private static string LOCALIZATION_KEY_PRIVACY_POLICY_LINK_WORD1_OLD_USER = "PrivacyPolicy.LinkWord1.OldUser";


	private static bool IsPrivacyPolicyShown
	{
		get
		{
			return PlayerPrefs.GetInt(PLAYER_PREFS_IS_PRIVACY_POLICY_SHOWN, 0) == 1;
		}

		set
		{
			PlayerPrefs.SetInt(PLAYER_PREFS_IS_PRIVACY_POLICY_SHOWN, value ? 1 : 0);
		}
	}

	public static void TryShowPrivacyPolicy(Action callbackOnShowen, bool isNewUser)
	{
		if (!IsPrivacyPolicyShown)
		{
			string title = Language.Get(isNewUser ? LOCALIZATION_KEY_PRIVACY_POLICY_TITLE_NEW_USER : LOCALIZATION_KEY_PRIVACY_POLICY_TITLE_OLD_USER, "Predefined");
			string secondButton = Language.Get(isNewUser ? LOCALIZATION_KEY_PRIVACY_POLICY_BUTTON_NEW_USER : LOCALIZATION_KEY_PRIVACY_POLICY_BUTTON_OLD_USER, "Predefined");

			string body = string.Empty;

			// The body format string takes {0} as the link for the current user type. It takes {1}
			// as a second link whose word always comes from the returning-user key, even for new
			// users.
			body = string.Format(
				Language.Get(isNewUser ? LOCALIZATION_KEY_PRIVACY_POLICY_BODY_NEW_USER : LOCALIZATION_KEY_PRIVACY_POLICY_BODY_OLD_USER, "Predefined"),
                PackingLink(Language.Get(isNewUser ? LOCALIZATION_KEY_PRIVACY_POLICY_LINK_WORD_NEW_USER : LOCALIZATION_KEY_PRIVACY_POLICY_LINK_WORD_OLD_USER, "Predefined"), "https://www.dorbero.com/privacypolicy"),
                PackingLink(Language.Get(LOCALIZATION_KEY_PRIVACY_POLICY_LINK_WORD1_OLD_USER, "Predefined"), "https://www.dorbero.com/privacypolicy")); ;

			ShowPrivacyPolicy(title, body, secondButton, callbackOnShowen, isNewUser);
		}
		else
		{
			// The policy was accepted earlier, so the callback runs synchronously and nothing is
			// shown.
			callbackOnShowen();
		}
	}

	public static void ShowPrivacyPolicy(string title, string body, string secondButton, Action callbackOnShowen, bool isNewUser)
	{
		// The localized more-button label is the third argument and secondButton the fourth. The
		// lambda receives the chosen result.
		MainNative.MainNativeController.ShowDialog(title, body, Language.Get(LOCALIZATION_KEY_PRIVACY_POLICY_MORE_BUTTON, "Predefined"), secondButton, x =>
		{
			switch (x)
			{
				case 0:
					// The same dialog is re-shown before the link opens, so the user still has to
					// choose result 1 to continue. The flag stays unset.
					ShowPrivacyPolicy(title, body, secondButton, callbackOnShowen, isNewUser);
					AppUtils.OpenLinkInNewTab("https://www.dorbero.com/privacypolicy", false);
					break;
				case 1:
					// Only result 1 persists acceptance. Any result other than 0 or 1 does nothing
					// and never calls the callback.
					IsPrivacyPolicyShown = true;
					callbackOnShowen();
					break;
			}
		});
	}

    public static string PackingLink(string linkWord, string url)
    {
        // For example, the link word "here" with url u gives <a href='u'>here</a>. Both strings
        // are joined exactly as given.
        string result = "<a href='" + url + "'>" + linkWord + "</a>";
        return result;
    }
}
