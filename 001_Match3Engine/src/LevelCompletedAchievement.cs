/*
 * An achievement that auto-completes once the default match-3 mode's level reaches the configured
 * level, counting equality.
 */
using static GameManager.Match3Module;
using Match3Engine;

public class LevelCompletedAchievement : AchievementNode
{
    public int level;

    public override bool IsAutoComplete()
    {
        return Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() >= level;
    }
}
