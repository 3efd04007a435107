/*
 * A tournament run as a special event: its parts hold the tournament (TournamentPart) and its goal
 * (goalId, one of TournamentGoals); the points won in a match-3 level go to the tournament
 * (AddScores). The tournament's kinds and states are kept in the events' saves (EventData).
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/TournamentEventItem")]
public class TournamentEventItem : SpecialEventItem
{
	public enum TournamentType
	{
		Day,
		Week,
		Month
	}

	public enum TournamentStatus
	{
		Active,
		End
	}

	public int goalId;

	public void AddScores(int scores)
	{
		TournamentPart part = GetPart<TournamentPart>();
		if (part != null)
		{
			part.AddScores(scores);
		}
	}
}
