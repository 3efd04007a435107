namespace SpecialEvents.Analytics
{
    /// <summary>
    /// Analytics handler for the triggerable chest: its progress, show-up and start.
    /// </summary>
    public interface ITriggerableChestAnalytics : IEventHandler
    {
        void OnTriggerableChestProgress(SpecialEventItem eventItem, int triggerId, int eventCompleted);

        void OnTriggerableChestShowUp(SpecialEventItem eventItem, int isAuto);

        void OnTriggerableChestStart(SpecialEventItem eventItem);
    }
}
