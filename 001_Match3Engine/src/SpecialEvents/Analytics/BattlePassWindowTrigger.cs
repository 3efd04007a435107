/*
 * What showed the battle pass's window, for its analytics: opened, a free or a paid reward taken,
 * the elite pass bought.
 */
namespace SpecialEvents.Analytics
{
    public enum BattlePassWindowTrigger
    {
        Open,
        Free,
        Pay,
        BattlePass
    }
}
