/// <summary>
/// Turns progress events into achievement reports, using counters persisted in the storage
/// progress. Init subscribes LoseLife to GameController's lose-life event, which resets the no-fail
/// streak. LevelComleted ignores a repeat of the last completed level. Otherwise it records the
/// level, bumps the streak, and reports at level 20 and at streaks of 3, 5, 10 and 15.
/// </summary>
public class Achievements : MonoSingleton<Achievements>
{
	protected override void Init()
	{
		MonoSingleton<GameController>.Instance.OnLoseLife.AddListener(LoseLife);
	}

	public void LevelComleted(int level)
	{
		if (MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.LastLevelCompleted == level)
		{
			return;
		}
		if (level == 20)
		{
			TryReportAchievement(SocialServices.AchievementIds.CompleteTutorial);
		}
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.LastLevelCompleted = level;
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.LevelsInRowWithOutFail++;
		// Matches exact values, so each milestone is reported only on the completion that reaches
		// it. A streak beyond 15 reports nothing more.
		switch (MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.LevelsInRowWithOutFail)
		{
		case 3:
			TryReportAchievement(SocialServices.AchievementIds.Complete3LevelWithOutFail);
			break;
		case 5:
			TryReportAchievement(SocialServices.AchievementIds.Complete5LevelWithOutFail);
			break;
		case 10:
			TryReportAchievement(SocialServices.AchievementIds.Complete10LevelWithOutFail);
			break;
		case 15:
			TryReportAchievement(SocialServices.AchievementIds.Complete15LevelWithOutFail);
			break;
		}
	}

	public void TryReportAchievement(SocialServices.AchievementIds id)
	{
	}

	public void LoseLife()
	{
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.LevelsInRowWithOutFail = 0;
	}

	public void TrackUseBooster(BoosterType type)
	{
		if (BoostFueIsCompleted(type))
		{
			TryReportAchievement(SocialServices.AchievementIds.UseAnyPowerOutsideTutorial);
		}
	}

	/// <summary>
	/// The first use of a booster type adds its name with count 1 and returns false. Later uses
	/// return true, so the first use of each type never reports.
	/// </summary>
	private bool BoostFueIsCompleted(BoosterType type)
	{
		if (MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.BoostsUsedCounter.ContainsKey(type.ToString()))
		{
			return true;
		}
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.BoostsUsedCounter.Add(type.ToString(), 1);
		return false;
	}

	public void BoosterUnlocked(BoosterType type)
	{
	}
}
