/*
 * GameController's plantation (Plantation): made at the start, told of each scene loaded and set up
 * each time the garden loads; and the users' feedback (UserFeedback), made at the start, which the
 * garden asks after a won level whether to queue the level's rating. The daily challenges are in
 * GameController.DailyChallenges.cs, the calendar in GameController.Calendar.cs, the tournaments in
 * GameController.Tournaments.cs, the match-3 type getters in GameController.Match3.cs, the
 * notifications in GameController.Notifications.cs, the characters in GameController.Characters.cs,
 * the special offers in GameController.SpecialOffers.cs.
 */
public partial class GameController
{
	public PlantationController Plantation { get; private set; }

	public UserFeedbackController UserFeedback { get; private set; }

	partial void CreateParts()
	{
		Plantation = new PlantationController();
		_units.Add(Plantation);
		UserFeedback = new UserFeedbackController();
		_units.Add(UserFeedback);
	}

	partial void OnPartsLevelChanged(string levelName)
	{
		Plantation.OnLevelChanged(levelName);
	}

	partial void OnGardenLoaded()
	{
		Plantation.Init();
	}
}
