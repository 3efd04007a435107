/*
 * Replaces the inherited spine setup so that only the goal spine matching the stored
 * finished-leaderboard goal is shown.
 */
using Assets.Scripts.Core;

public class TournamentNextDialog : ScooterTournamentRatingDialog
{
	protected override void SetSpine()
	{
		TournamentGoals finishedLeaderBoardGid = (TournamentGoals)MonoSingleton<StorageController>.Instance.Progress.FinishedLeaderBoardGid;
		foreach (TournamentGoalObject goalSpine in _goalSpines)
		{
			// Every spine is set either way, so any spine that does not match is switched off.
			goalSpine.go.SetActive(goalSpine.goal == finishedLeaderBoardGid);
		}
	}
}
