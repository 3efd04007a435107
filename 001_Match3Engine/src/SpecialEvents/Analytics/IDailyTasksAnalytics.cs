namespace SpecialEvents.Analytics
{
    using DailyTasks;

    /// <summary>
    /// Analytics handler for the daily tasks: their show-up, a task's start and end, and prizes.
    /// </summary>
    public interface IDailyTasksAnalytics : IEventHandler
    {
        void OnDailyTasksShowUp(DailyTasksEventItem eventItem, int isAuto);

        void OnDailyTasksStart(DailyTasksEventItem eventItem, bool levelComplete, int triggerId);

        void OnDailyTasksEnd(DailyTasksEventItem eventItem, bool levelComplete, bool taskCompleted, int triggerId, int amount, int amountCollected);

        void OnDailyTasksPrize(DailyTasksEventItem eventItem, int prize);
    }
}
