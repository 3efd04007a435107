/*
 * Lock reasons under Collections, with None at zero so the default value means none.
 */
namespace Collections
{
    public enum LockedReason
    {
        None = 0,
        AutoReward = 1,
        DailyBonus = 2,
        ChestCondition = 3,
        IncompleteQuests = 4,
    }
}
