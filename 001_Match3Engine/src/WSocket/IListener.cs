/*
 * A socket event listener: Name is the event id (eid) it answers to, and Raise hands it the raw
 * JSON of a message with that id.
 */
namespace WSocket {
  public interface IListener {
    string Name { get; }

    void Raise (string data);
  }
}
