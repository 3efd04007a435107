/*
 * An achievement that counts as complete once the game controller reports its booster type as
 * unlocked.
 */
using Match3Engine;

public class BoosterUnlockedAchievement : AchievementNode
{
    public BoosterType boosterType;

    public override bool IsAutoComplete()
    {
        return !GameController.Instance.IsBoosterLocked(boosterType);
    }
}
