/*
 * Collects session events, such as connects, disconnects and purchase transaction events, into
 * packs keyed by server session id. It persists them to PlayerPrefs and restores them on the next
 * start. The constructor reads saved history and appends the previous run's stored break event to
 * its session. AddEvent, AddIAPEvent and OnAppResume add events, SaveSession writes non-empty
 * packs, and TrackOfflineEvents moves events gathered under UNAUTH to the real session id before
 * asking every pack to send. Each working method returns at once unless _enabled is true, which
 * the constructor sets to false, and events are dropped until player progress is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Used to handle hetween-session events
/// </summary>
public class SessionTracker
{
    /// <summary>
    /// Maps a session id to its pending event pack. It is filled from disk at construction and by
    /// AddEvent; an id is removed only when UpdateSessionId merges it into another.
    /// </summary>
    private Dictionary<string, GameServerOfflineEventsPack> _dict = new Dictionary<string, GameServerOfflineEventsPack>();

    private long _pauseTime;
    private bool _enabled;
    
    public SessionTracker()
    {
        _enabled = false;

        ReadEventsFromDisk();
    }
    
    /// <summary>
    /// Send session agter unautherization when we recived session id
    /// </summary>
    /// <param name="oldSessionId"></param>
    /// <param name="newSessionId"></param>
    public void UpdateSessionId(string oldSessionId, string newSessionId)
    {
        if (!_enabled)
        {
            return;
        }

        // Events are appended to the new id's pack before the old entry is removed; reversing that
        // order would lose them. An unknown old id leaves the map unchanged.
        if (_dict.ContainsKey(oldSessionId))
        {          
            if (!_dict.ContainsKey(newSessionId))
            {
                _dict.Add(newSessionId, new GameServerOfflineEventsPack());
            }

            _dict[newSessionId].List.AddRange(_dict[oldSessionId].List);
            _dict.Remove(oldSessionId);
        }
    }

    public void TrackOfflineEvents()
    {
        if (!_enabled)
        {
            return;
        }

        var curSessionId = GameServer.Instance.GetCurrentSessionId();

        // While the server still reports the UNAUTH placeholder there is no real id to move events
        // to, so nothing is merged or sent.
        if ("UNAUTH".Equals(curSessionId))
        {
            return;
        }

        UpdateSessionId("UNAUTH", curSessionId);

        foreach (var pack in _dict.Values)
        {
            pack.SendAll();
        }
    }

    /// <summary>
    /// Called after reciving player progress
    /// </summary>
    public void OnReadSave()
    {
        if (!_enabled)
        {
            return;
        }
    }

    /// <summary>
    /// Called when game window goes out focus
    /// </summary>
    public void OnAppPause()
    {
        if (!_enabled)
        {
            return;
        }
        _pauseTime = DateTimeUtils.GetCurrentTimeInMs();
    }

    /// <summary>
    /// Called when game window goes visible again
    /// </summary>
    public void OnAppResume()
    {
        if (!_enabled)
        {
            return;
        }

        // Only a pause longer than 600000 ms counts as a break. Paused at 1000000 and resumed at
        // 1700000 exceeds 1600000, so a Disconnect stamped with the pause time and a Connect with
        // no custom time are recorded under the current session.
        if(_pauseTime > 0 && DateTimeUtils.GetCurrentTimeInMs() > _pauseTime + 600000L)
        {
            var currentSessionId = GameServer.Instance.GetCurrentSessionId();
            var hasInet = GameServer.Instance.IsOnline();
            AddEvent(currentSessionId, GameServerOfflineEventType.Disconnect, hasInet, _pauseTime);
            AddEvent(currentSessionId, GameServerOfflineEventType.Connect, hasInet);
        }
    }

    /// <summary>
    /// Called when game is about to end
    /// </summary>
    public void OnAppDestroy()
    {

    }

    /// <summary>
    /// Add event with defined type
    /// </summary>
    public void AddEvent(GameServerOfflineEventType type, Dictionary<string, object> rest = null)
    {
        if (!_enabled)
        {
            return;
        }

        var currentSessionId = GameServer.Instance.GetCurrentSessionId();
        var hasInet = GameServer.Instance.IsOnline();

        AddEvent(currentSessionId, type, hasInet, 0, rest);
    }

    /// <summary>
    /// Save session events collection on disk
    /// </summary>
    public void SaveSession()
    {
        if (!_enabled)
        {
            return;
        }

        SaveEventsToDisk();
    }

    public void AddIAPEvent(GameServerOfflineEventType type, IAPProduct iapProduct, MetaData metaData,int txnStatus = 0)
    {
        if (!_enabled)
        {
            return;
        }

        var iapContr = MonoSingleton<IapController>.Instance;
        // For offer products, the product stored under PreviousKey is the base for the bonus and
        // original price fields. Non-offer products leave it null and never read it.
        var prevProduct = iapProduct.IsOfferProduct ? iapContr.ProductsStorage.GetItemByProductKey(iapProduct.PreviousKey) as IAPProduct : null;
        
        var data = new Dictionary<string, object>();
        data.Add("deposit_amount", Convert.ToSingle(metaData.localizedPrice));
        data.Add("deposit_currency", metaData.currencyCode);
        data.Add("internal_transaction_id", metaData.internalTxnId);

        if (type == GameServerOfflineEventType.TransactionResult)
        {
            data.Add("external_transaction_id", metaData.externalTxnId);
            data.Add("transaction_status_id", txnStatus);
        }
        data.Add("offer_id", iapProduct.Key);

        var totalCoins = iapProduct.GetTotalCoinsValue();
        data.Add("receive_amount_1", totalCoins); 

        if (iapProduct.IsOfferProduct)
        { 
            // The bonus is the coin difference from the base product; for example, an offer giving
            // 1200 coins over a base of 1000 reports 200.
            var bonusCoins = totalCoins - prevProduct.GetTotalCoinsValue();
            data.Add("bonus_amount_1", bonusCoins);
        }

        if (type == GameServerOfflineEventType.SendTransaction)
        {
            data.Add("transaction_source_id", 0);
            if (iapProduct.IsOfferProduct)
            {
                data.Add("original_offer_amount", Convert.ToSingle(prevProduct.GetPrice()));
            }
            data.Add("payment_method_id", iapContr.PaymentSystem.GetPaymentMethodId());
        }

        AddEvent(type, data);
    }

    private bool IsProgressLoaded()
    {
        return MonoSingleton<Assets.Scripts.Core.StorageController>.HasInstance
               && MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData != null;
    }

    private void AddEvent(string sessionId, GameServerOfflineEventType type, bool isOnlineEvent, long customTime = 0, Dictionary<string, object> rest = null)
    {
        if (!_enabled)
        {
            return;
        }

        // Events that arrive before the StorageController has save data are discarded, not queued.
        if (!IsProgressLoaded())
        {
            return;
        }
        
        if (!_dict.ContainsKey(sessionId))
        {
            _dict.Add(sessionId, new GameServerOfflineEventsPack(sessionId));
        }

        _dict[sessionId].AddEvent(type, isOnlineEvent, customTime, rest);
    }
    
    private void SaveEventsToDisk()
    {
        if (!_enabled)
        {
            return;
        }

        // Empty packs are not written. BreakSid and BreakEvent record the session active at save
        // time and a Disconnect event for it, which ReadEventsFromDisk restores on the next start.
        var packs = _dict.Values.Where(x => !x.IsEmpty);
        
        var dto = new SessionsDTO();
        dto.Packs = new List<GameServerOfflineEventsPack>(packs);
        dto.BreakSid = GameServer.Instance.GetCurrentSessionId();
        dto.BreakEvent = new GameServerOfflineEvent (GameServerOfflineEventType.Disconnect, GameServer.Instance.IsOnline());

        var ser = SerializationUtils.Serialize(dto);

        try
        {
            PlayerPrefs.SetString("SESSIONS_HISTORY", ser);
        }
        catch (Exception e)
        {
            Debug.Log("WRITE SESSIONS TO PREFS EXCEPTION " + e.Message);
        }
    }

    /// <summary>
    /// Add event to history arr before new proigress session was loaded
    /// </summary>
    /// <param name="sessionDTO"></param>
    private void AddPreviousDisconnectEvent(SessionsDTO sessionDTO)
    {
        
        if (!_enabled)
        {
            return;
        }

        var oldSessionId = sessionDTO.BreakSid;

        // With no stored break session id the break event is dropped. Otherwise it joins that
        // session's pack, which may already hold events loaded from disk.
        if (!string.IsNullOrEmpty(oldSessionId))
        {       
            if (!_dict.ContainsKey(oldSessionId))
            {
                _dict.Add(oldSessionId, new GameServerOfflineEventsPack(oldSessionId));
            }

            _dict[oldSessionId].List.Add(sessionDTO.BreakEvent);
        }
    }

    private void ReadEventsFromDisk()
    {
        if (!_enabled)
        {
            return;
        }

        try
        {
            var ser = PlayerPrefs.GetString("SESSIONS_HISTORY");
            if (!string.IsNullOrEmpty(ser))
            {
                // The key is deleted before deserializing, so saved history is read at most once;
                // a record that fails to parse is not retried on later starts.
                PlayerPrefs.DeleteKey("SESSIONS_HISTORY");

                var dto = SerializationUtils.Deserialize<SessionsDTO>(ser);
                dto.Packs.ForEach(x =>
                    {
                        // Add throws on a repeated session id. The exception is caught below,
                        // which keeps the packs added so far but skips the break event, and it is
                        // logged only in debug mode.
                        _dict.Add(x.SessionId, x);
                    });

                AddPreviousDisconnectEvent(dto);
            }
            else
            {
                Debug.Log("No sessions data stored yet");
            }
        }
        catch (Exception e)
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.Log("READ SESSIONS FROM PREFS EXCEPTION " + e.Message);
            }
        }
    }
}
