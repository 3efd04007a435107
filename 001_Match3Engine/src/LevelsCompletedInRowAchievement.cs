/// <summary>
/// An achievement that holds a streak length. It keeps the base rule, so it never auto-completes.
/// </summary>
public class LevelsCompletedInRowAchievement : AchievementNode
{
    public int amount;
}
