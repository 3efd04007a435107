/// <summary>
/// Contract for a timed modificator with a value: activation, expiry and active checks, refresh
/// from start and end times, and seconds left.
/// </summary>
public interface IModificator
{
    void ActivateModificator(int time, int modificatorValue);
    bool IsModificatorExpired();
    bool IsModificatorActive();
    void RefreshData(int startTime, int endTime, int modificatorValue);
    int GetSecondsLeft();
}
