/// <summary>
/// Options for launching a quest, such as forcing completion and saving once it is complete.
/// </summary>
public struct QuestLaunchParams
{
    public bool forceComplete;
    public bool saveWhenComplete;
    public bool skippedByCoins;
    public bool IsUnlockedByFriendies;
}
