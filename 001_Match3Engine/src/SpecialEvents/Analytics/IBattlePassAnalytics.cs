namespace SpecialEvents.Analytics
{
    /// <summary>
    /// Analytics handler for the battle pass: its progress after a level, its show-up and the
    /// windows it opens.
    /// </summary>
    public interface IBattlePassAnalytics : IEventHandler
    {
        void OnBattlePassProgress(SpecialEventItem eventItem, string name, int levelComplete, bool goldKey, int stageComplete);

        void OnBattlePassShowUp(SpecialEventItem eventItem, string name, bool isAuto);

        void OnBattlePassWindow(SpecialEventItem eventItem, string name, bool isAuto, string triggerId, int stage = 0);
    }
}
