/*
 * In-memory ISocketServer for tests. Connecting, sending and closing only log, and only when
 * DebugMode is on. Subscriptions are kept in a list, so RaiseFakeEvent can push a chosen DTO to
 * listeners as if it had arrived from the network.
 */
using System.Collections.Generic;
using UnityEngine;
using WSocket;

public class MockSocketServer : ISocketServer
{
    private readonly List<IListener> _listenerlist = new List<IListener>();
    
    public void Connect() {
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            UnityEngine.Debug.Log("MockSocketServer::Connect");
        }
    }

    /// <summary>
    /// Always reports open, since there is no connection that could drop.
    /// </summary>
    public bool IsOpen()
    {
        return true;
    }

    public void SendMessage<T>(T eventObj) where T : BaseEventDTO {
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            UnityEngine.Debug.LogFormat("MockSocketServer::SendMessage {0}", eventObj);
        }
    }

    public void Close() {
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            UnityEngine.Debug.Log("MockSocketServer::Close");
        }
    }

    /// <summary>
    /// Duplicates are kept, so a listener added twice is raised twice per event.
    /// </summary>
    public void Subscribe(IListener listener)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            UnityEngine.Debug.LogFormat("MockSocketServer::Subscribe {0}", listener.Name);
        }
        _listenerlist.Add(listener);
    }
    
    public void Unsubscribe(IListener listener)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            UnityEngine.Debug.LogFormat("MockSocketServer::Unsubscribe {0}", listener.Name);
        }
        // Remove drops only the first matching entry.
        _listenerlist.Remove(listener);
    }
    
    public void Unsubscribe()
    {
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            UnityEngine.Debug.Log("MockSocketServer::Unsubscribe");
        }
        _listenerlist.Clear();
    }

    /// <summary>
    /// Serializes the DTO with ToString and hands that JSON to every listener whose Name equals its
    /// eid, the same routing WServer applies to real messages. When nothing matches, the eid is
    /// logged in DebugMode.
    /// </summary>
    public void RaiseFakeEvent<T> (T eventObj) where T : BaseEventDTO {
        var data = eventObj.ToString ();
        var raised = false;
        for (var i = 0; i < _listenerlist.Count; i++) {
            if (_listenerlist[i].Name.Equals (eventObj.eid)) {
                var listener = _listenerlist[i];
                listener.Raise (data);
                raised = true;
                if (i >= _listenerlist.Count || _listenerlist[i] != listener) {
                    i--;
                }
            }
        }
        if (!raised && ResourceManager.GetGeneralSettings().DebugMode) {
            Debug.Log (eventObj.eid);
        }
    }
}
