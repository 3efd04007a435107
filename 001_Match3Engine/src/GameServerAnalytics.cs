/*
 * Queues game server events, each carrying a snapshot of player progress, and sends them in packs
 * tagged with a session id. A GameServerOfflineEvent reads level, coins, stars (as keys) and
 * hearts (as lives) from StorageController when it is built, and serializes its type as an
 * uppercase string. GameServerOfflineEventsPack marks every queued event Sent, calls
 * GameServer.TrackOfflineEvent, and in the callback returns the events to Waiting after a WWW
 * error or removes them for the other handled statuses. The pack also provides the session
 * authorization string for the request.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;

[DataContract]
public class GameServerOfflineEvent
{
    /// <summary>
    /// Leaves every field at its default without reading StorageController.
    /// </summary>
    public GameServerOfflineEvent()
    {
    }

    /// <summary>
    /// Requires StorageController.Instance.Progress to be available. A customTime of 0 means "now":
    /// 0 becomes DateTimeUtils.GetCurrentTimeInMs(), while 1500 is kept as 1500.
    /// </summary>
    public GameServerOfflineEvent(GameServerOfflineEventType pEventType, bool isOnlineEvent, long customTime = 0L, Dictionary<string, object> pRest = null)
    {
        eventType = pEventType;
        level = StorageController.Instance.Progress.Match3Level;
        coins = StorageController.Instance.Progress.Coins;
        keys = StorageController.Instance.Progress.Stars;
        lives = StorageController.Instance.Progress.Hearts;
        time = customTime == 0L ? DateTimeUtils.GetCurrentTimeInMs() : customTime;
        online = isOnlineEvent;
        rest = pRest;
    }

    /// <summary>
    /// Maps the enum to its wire string and back; an unknown value throws NotSupportedException in
    /// either direction, so a new enum member needs both switches updated.
    /// </summary>
    [DataMember(Name = "type")]
    public string type
    {
        get
        {
            switch (eventType)
            {
                case GameServerOfflineEventType.Connect: return "CONNECT";
                case GameServerOfflineEventType.SetLevel: return "SET_LEVEL";
                case GameServerOfflineEventType.Disconnect: return "DISCONNECT";
                case GameServerOfflineEventType.SendTransaction: return "SEND_TRANSACTION";
                case GameServerOfflineEventType.TransactionResult: return "TRANSACTION_RESULT";
                default:
                    throw new NotSupportedException("Not supported event type " + eventType);
            }
        }
        set
        {
            switch (value)
            {
                case "CONNECT": eventType = GameServerOfflineEventType.Connect; break;
                case "SET_LEVEL": eventType = GameServerOfflineEventType.SetLevel; break;
                case "DISCONNECT": eventType = GameServerOfflineEventType.Disconnect; break;
                case "SEND_TRANSACTION": eventType = GameServerOfflineEventType.SendTransaction; break;
                case "TRANSACTION_RESULT": eventType = GameServerOfflineEventType.TransactionResult; break;
                default:
                    throw new NotSupportedException("Not supported event type " + value);
            }
        }
    }

    /// <summary>
    /// Not a DataMember; it reaches the wire only through the type property.
    /// </summary>
    public GameServerOfflineEventType eventType;

    [DataMember(Name = "level")]
    public int level;

    [DataMember(Name = "coins")]
    public int coins;

    [DataMember(Name = "keys")]
    public int keys;

    [DataMember(Name = "lives")]
    public int lives;

    /// <summary>
    /// Milliseconds, as produced by DateTimeUtils.GetCurrentTimeInMs when no custom time is given.
    /// </summary>
    [DataMember(Name = "time")]
    public long time;

    [DataMember(Name = "online")]
    public bool online;

    [DataMember(Name = "rest")]
    public Dictionary<string, object> rest;

    /// <summary>
    /// Has no DataMember attribute, so it is outside the DataContract mapping; it tracks send
    /// progress in memory.
    /// </summary>
    public GameServerOfflineEventStatus Status { get; set; }
}

[DataContract]
public class GameServerOfflineEventsPack : IGameServerCredentials
{
    public GameServerOfflineEventsPack()
    {
    }

    /// <summary>
    /// Stores the session id used for authorization and serialized as "sid".
    /// </summary>
    public GameServerOfflineEventsPack(string sessionId)
    {
        _sessionId = sessionId;
    }

    public string SessionId
    {
        get { return _sessionId; }
        set { _sessionId = value; }
    }

    public List<GameServerOfflineEvent> List
    {
        get { return _list; }
    }

    public bool IsEmpty
    {
        get { return _list.Count == 0; }
    }

    /// <summary>
    /// Progress values are captured now, at add time, not when the pack is sent.
    /// </summary>
    public void AddEvent(
        GameServerOfflineEventType type,
        bool isOnlineEvent,
        long customTime = 0L,
        Dictionary<string, object> rest = null
    )
    {
        GameServerOfflineEvent item = new GameServerOfflineEvent(type, isOnlineEvent, customTime, rest);
        _list.Add(item);
    }

    /// <summary>
    /// Returns only Sent events to Waiting so the next SendAll can resend them; other statuses are
    /// left alone.
    /// </summary>
    public void ResetSentEvents()
    {
        _list.ForEach((x) =>
        {
            if (x.Status == GameServerOfflineEventStatus.Sent)
            {
                x.Status = GameServerOfflineEventStatus.Waiting;
            }
        });
    }

    /// <summary>
    /// Only events still marked Sent are dropped; any other status stays queued.
    /// </summary>
    public void RemoveSentEvents()
    {
        _list.RemoveAll((x) => x.Status == GameServerOfflineEventStatus.Sent);
    }

    public void SendAll()
    {
        // An empty pack sends nothing.
        if (_list.Count == 0) { return; }
        // An event still marked Sent means an earlier request has not been answered yet, so this
        // call returns and at most one request per pack is in flight.
        if (_list.Any(x => x.Status == GameServerOfflineEventStatus.Sent)) { return; }
        // Every event queued at this moment is marked, which lets the callback tell them apart
        // from events added later.
        _list.ForEach(x => x.Status = GameServerOfflineEventStatus.Sent);
        // WWWError resets the events for a retry; GameError, Ok and ParseError remove them with no
        // retry. Any other status leaves them Sent, so later SendAll calls keep returning early.
        GameServer.Instance.TrackOfflineEvent(this, (status) =>
        {
            switch (status)
            {
                case GameServerResponseStatus.WWWError:
                    ResetSentEvents();
                    break;
                case GameServerResponseStatus.GameError:
                case GameServerResponseStatus.Ok:
                case GameServerResponseStatus.ParseError:
                    RemoveSentEvents();
                    break;
            }
        });
    }

    /// <summary>
    /// Only Session auth is handled: the sid must be non-empty and not "UNAUTH". Any other auth
    /// type throws NotImplementedException.
    /// </summary>
    public bool IsAuthorized(GameServerAuthType authType)
    {
        if (authType == GameServerAuthType.Session)
        {
            return !string.IsNullOrEmpty(_sessionId) && !"UNAUTH".Equals(_sessionId);
        }
        throw new NotImplementedException("Auth not implemented");
    }

    /// <summary>
    /// For example, sid "abc" gives "Session abc"; other auth types throw.
    /// </summary>
    public string GetAuthorizationString(GameServerAuthType authType)
    {
        if (authType == GameServerAuthType.Session)
        {
            return "Session " + _sessionId;
        }
        throw new NotImplementedException("Auth not implemented");
    }

    [DataMember(Name = "sid")]
    private string _sessionId;

    [DataMember(Name = "list")]
    private List<GameServerOfflineEvent> _list = new List<GameServerOfflineEvent>();
}
