/// <summary>
/// Event-handler contract that receives UI event arguments.
/// </summary>
public interface INotify : IEventHandler
{
    void ReceiveUIEvents(UIEventsArgs args);
}
