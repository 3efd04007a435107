/// <summary>
/// Receives named animation events through one callback that takes the event's name.
/// </summary>
public interface IAnimatorEventHandler
{
    void OnAnimEvent(string eventName);
}
