/*
 * Ties an event id to a typed callback. The server matches Name against the incoming eid, then
 * Raise parses the full JSON into T and hands the callback both this listener and the result.
 */
using System;

namespace WSocket {
  public class Listener<T> : IListener where T: BaseEventDTO {
    private readonly Action<IListener, T> _feedback;
    private readonly string _eventId;

    public Listener (string eventId, Action<IListener, T> feedback) {
      _feedback += feedback;
      _eventId = eventId;
    }

    public string  Name {
      get { return _eventId; }
    }
    
    public void Raise (string data) {
      var dto = UnityEngine.JsonUtility.FromJson<T> (data);
      _feedback (this, dto);
    }
  }
}
