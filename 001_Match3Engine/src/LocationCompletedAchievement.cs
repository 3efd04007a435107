/*
 * An achievement that auto-completes once the current chapter's location index is strictly past
 * the configured one. For example, current index 3 completes locationIndex 2 but not 3.
 */
using Assets.Scripts.Quests;

public class LocationCompletedAchievement : AchievementNode
{
    public int locationIndex;

    public override bool IsAutoComplete()
    {
        return QuestSystem.Instance.GetCurrentChapter().LocationIndex > locationIndex;
    }
}
