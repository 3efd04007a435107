/*
 * A row of the tournaments' leaderboard (the player's own, or another's of a tournament): its place, name and score from the leaderboard;
 * without one, an empty place with the player's name and the score that the game holds for the tab's
 * tournament.
 */
using M3Tournaments;
using TMPro;

public class UITournamentElement : UIBaseLeaderboardElement
{
	public TextMeshProUGUI itemPosition;

	public TextMeshProUGUI playerName;

	public TextMeshProUGUI score;

	public void SetUIItemData(M3TournamentLeaderboardDTO itemDTO, M3TournamentType type)
	{
		if (itemDTO == null)
		{
			ClearUIItemData(type);
			return;
		}
		itemPosition.text = itemDTO.rank.ToString();
		playerName.text = itemDTO.name;
		score.text = itemDTO.score.ToString();
	}

	public override void SetUIItemData(M3TournamentLeaderboardDTO itemDTO, M3Tournament tournament)
	{
		SetUIItemData(itemDTO, tournament != null ? tournament.Type : M3TournamentType.Day);
	}

	public void ClearUIItemData(M3TournamentType type)
	{
		itemPosition.text = string.Empty;
		playerName.text = MonoSingleton<GameController>.Instance.GetUserInput("name");
		score.text = MonoSingleton<GameController>.Instance.M3Tournaments.GetActualScoreByType(type).ToString();
	}
}
