/*
 * Socket server contract: connect, check whether the socket is open, send typed event DTOs, close,
 * subscribe and unsubscribe listeners, and raise fake events.
 */
using WSocket;

public interface ISocketServer
{
    void Connect();
    bool IsOpen();
    void SendMessage<T>(T eventObj) where T : BaseEventDTO;
    void Close();
    void Subscribe(IListener listener);
    void Unsubscribe(IListener listener);
    /// <summary>
    /// The parameterless overload takes no listener, unlike the one above.
    /// </summary>
    void Unsubscribe();
    void RaiseFakeEvent<T>(T eventObj) where T : BaseEventDTO;
}
