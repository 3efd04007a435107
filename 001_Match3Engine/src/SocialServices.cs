/*
 * Static hub for achievements and leaderboards. Init runs once: it loads AchievementsSettings from
 * the settings asset bundle, then reports every auto-complete achievement. Each gameplay hook
 * looks up the matching achievement node and reports it. Reports go through a lazily created
 * platform, and only when it supports achievements and the player is authenticated. The hooks read
 * _achievementsSettings, so Init must run before them. The hooks of a main level and a location
 * stand in SocialServices.Levels.cs.
 */
using System;
using UnityEngine;

public static partial class SocialServices
{
	private static ISocialServicePlatform _socialServicesPlatform;
	private static AchievementsSettings _achievementsSettings;

	private static bool _isInit = false;

	public static void Init()
	{
		if (_isInit)
		{
			return;
		}

		// The flag is set before loading so that the AutoCompleteAchievements call below passes
		// its own init check. Repeat calls return above.
		_isInit = true;

		_achievementsSettings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AchievementsSettings>(
			"settings",
			"AchievementsSettings",
			true);

		AutoCompleteAchievements();
	}

	public static ISocialServicePlatform SocialServicesPlatform
	{
		get
		{
			if (_socialServicesPlatform == null)
			{
				_socialServicesPlatform = GetDefaultSocialServicesPlatform();
			}

			return _socialServicesPlatform;
		}
	}

	private static ISocialServicePlatform GetDefaultSocialServicesPlatform()
	{
		// Always the Google Play platform, whatever the runtime.
		return new AndroidGooglePlaySocialServicesPlatform();
	}

	public static void PostLevelToLeaderBoard(int level)
	{
		string leaderboard = string.Empty;
		// Only Android and iPhone map to a board id. On other runtimes the id stays empty and
		// nothing is reported.
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				leaderboard = _achievementsSettings.googlePlayLeaderboardId;
				break;
			case RuntimePlatform.IPhonePlayer:
				leaderboard = _achievementsSettings.gameCenterLeaderboardId;
				break;
		}

		if (SocialServicesPlatform.IsAuthenticated() && !string.IsNullOrEmpty(leaderboard))
			SocialServicesPlatform.ReportScore(level, leaderboard, success => { Debug.Log("report level to social-succes"); });
	}

	public static void AutoCompleteAchievements()
	{
		// Before Init there are no settings to read, so an early call does nothing.
		if (!_isInit)
		{
			return;
		}

		if (!SocialServicesPlatform.IsAchievementsSupported())
		{
			return;
		}

		if (!SocialServicesPlatform.IsAuthenticated())
		{
			return;
		}

		var nodes = _achievementsSettings.nodes;
		for (int i = 0; i < nodes.Count; i++)
		{
			AchievementNode node = nodes[i];

			if (!node.IsAutoComplete())
			{
				continue;
			}

			SocialServicesPlatform.ReportProgress(node, success =>
			{
				if (ResourceManager.GetGeneralSettings().DebugMode)
				    Debug.LogFormat("Achievement with id {0} was reported {1}", node.GooglePlayId, success);
			});
		}
	}

	public static void OnLevelCompleted()
	{
        int amount = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.WinningStreak;
		// The current winning streak picks the node, so a streak of 5 completes the node whose
		// amount is 5.
		CompleteAchievement(_achievementsSettings.GetNode<LevelsCompletedInRowAchievement>(x => x.amount == amount));
	}

	public static void OnBoosterUnlocked(BoosterType boosterType)
	{
		CompleteAchievement(
			_achievementsSettings.GetNode<BoosterUnlockedAchievement>(x => x.boosterType == boosterType));
	}

	private static void CompleteAchievement(IAchievement achievement)
	{
		// Lookups that found no node end here.
		if (achievement == null)
		{
			return;
		}

		if (!SocialServicesPlatform.IsAchievementsSupported())
		{
			return;
		}

		if (!SocialServicesPlatform.IsAuthenticated())
		{
			return;
		}

		SocialServicesPlatform.ReportProgress(achievement, success =>
		{
			if (ResourceManager.GetGeneralSettings().DebugMode)
				Debug.LogFormat("Achievement with id {0} was reported {1}", achievement.GooglePlayId, success);
		});
	}
}
