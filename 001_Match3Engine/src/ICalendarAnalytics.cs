/// <summary>
/// Reports calendar opens, and bank or subscription opens from it, each flagged automatic or not.
/// </summary>
public interface ICalendarAnalytics : IEventHandler
{
    void OnCalendarOpen(bool auto);
    void OnBankOpenFromCalendar(bool auto);
    void OnSubscriptionOpenFromCalendar(bool auto);
}
