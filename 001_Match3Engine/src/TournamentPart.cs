/*
 * A special event's tournament: its id (the event's), the player's points in it, kept in the event's
 * save, and the player's place in its leaderboard before and after the last look (LastPosition,
 * Position). GetLeaderBoard asks the game server for the tournament's leaderboard by its id and takes
 * the player's place from it. fueReward is what the tournament of the first-time tutorial gives.
 */
using System;
using M3Tournaments;

public class TournamentPart : EventPart
{
	public M3TournamentReward fueReward;

	public string Id { get; private set; }

	public int Scores { get; private set; }

	public int Position { get; private set; }

	public int LastPosition { get; private set; }

	public override void OnInit()
	{
		Id = EventItem.id;
	}

	public void AddScores(int scores)
	{
		Scores += scores;
	}

	public virtual void GetLeaderBoard(Action<M3TournamentLeaderboard> callback)
	{
		GameServer.Instance.M3Tournament.GetLeaderboardData(new M3TournamentLeaderboardByKeyRD { key = Id }, leaderboard =>
		{
			UpdatePosition(leaderboard);
			callback(leaderboard);
		});
	}

	private void UpdatePosition(M3TournamentLeaderboard leaderboard)
	{
		if (leaderboard == null || leaderboard.list == null)
		{
			return;
		}
		string playerId = GameServer.Instance.GetActualId;
		M3TournamentLeaderboardDTO row = leaderboard.list.Find(x => x.id == playerId);
		if (row != null)
		{
			LastPosition = Position;
			Position = row.rank;
		}
	}

	public override void ResetEvent()
	{
		Scores = 0;
		Position = 0;
		LastPosition = 0;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.progress = Scores;
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		Scores = specialEventSaveItem.progress;
	}
}
