/*
 * A tournament run as a special event: its parts hold the tournament (TournamentPart) and its goal
 * (goalId, one of TournamentGoals); the points won in a match-3 level go to the tournament
 * (AddScores). The tournament's kinds and states are kept in the events' saves (EventData). Its icon is
 * the tournament button: a click is the match-3 tournaments' action (the start dialog, then the rating).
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

	public override void OnIconClick()
	{
		Match3TournamentsController tournaments = MonoSingleton<GameController>.Instance.M3Tournaments as Match3TournamentsController;
		MockMatch3TournamentController mockTournaments = MonoSingleton<GameController>.Instance.M3Tournaments as MockMatch3TournamentController;
		if (tournaments != null)
		{
			tournaments.OnTournamentAction();
		}
		else if (mockTournaments != null)
		{
			mockTournaments.OnTournamentAction();
		}
		else
		{
			base.OnIconClick();
		}
	}

	public void AddScores(int scores)
	{
		TournamentPart part = GetPart<TournamentPart>();
		if (part != null)
		{
			part.AddScores(scores);
		}
	}
}
