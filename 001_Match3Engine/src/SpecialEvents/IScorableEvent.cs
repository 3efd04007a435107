/*
 * A special event that counts points (the battle passes): the points so far, those last added and
 * those last shown to the player, and whether the last shown reach the most the event gives; the battle
 * passes' goals part (`BattlePass.BattlePassPart`, of the battle pass and of Labor Day) reads through it
 * whether the elite pass is bought and whether all rewards are taken.
 */
namespace SpecialEvents
{
	public interface IScorableEvent
	{
		int Score { get; set; }

		int LastShownScore { get; set; }

		int LastAddedScore { get; set; }

		bool IsMaxScore();

		bool IsAllRewardsCollected { get; set; }

		bool IsUserHasElitePass();
	}
}
