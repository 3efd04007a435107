/*
 * Unlock status, where LockedByCondition is zero and so the default value.
 */
namespace Collections
{
    public enum Status
    {
        LockedByCondition,
        ConditionMet,
        Unlocked
    } 
}
