/*
 * A special event that counts points (the battle passes): the points so far, those last added and
 * those last shown to the player, and whether the last shown reach the most the event gives.
 */
namespace SpecialEvents
{
	public interface IScorableEvent
	{
		int Score { get; set; }

		int LastShownScore { get; set; }

		int LastAddedScore { get; set; }

		bool IsMaxScore();
	}
}
