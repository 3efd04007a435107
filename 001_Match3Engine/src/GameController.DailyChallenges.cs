/*
 * GameController's daily challenges (DailyChallenges): made at the start as one of its units and told of
 * each scene loaded.
 */
public partial class GameController
{
	public DailyChallengeSystem DailyChallenges { get; private set; }

	partial void CreateDailyChallengesParts()
	{
		DailyChallenges = new DailyChallengeSystem();
		_units.Add(DailyChallenges);
	}

	partial void OnDailyChallengesLevelChanged(string levelName)
	{
		DailyChallenges.OnLevelChanged(levelName);
	}
}
