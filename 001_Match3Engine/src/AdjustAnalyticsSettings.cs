/*
 * A ScriptableObject that maps game analytics events to their Adjust tokens and Facebook and
 * AppsFlyer event names. Single events are looked up by event type plus an integer value, through
 * a dictionary that is built lazily from _events on the first lookup. Range events are checked
 * separately, against a previous and a current value, to detect when a value has just entered a
 * configured range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdjustAnalyticsSettings : ScriptableObject
{
    [Serializable]
    public class EventSettings
    {
        public EventType type;
        public int eventValue;
        public string iosToken;
        public string androidToken;
        public string fbEventName;
        public string fbContentId;
        public string afEventName;
    }

    [Serializable]
    public class RangeEventSettings
    {
        public RangeEventType type;
        public int minValue;
        public int maxValue;
        public string fbEventName;
        public string afEventName;
    }

    public enum EventType
    {
        BecomeDepositor = 1,
        DayXRetention = 2,
        CompleteTutorial = 3,
        SessionsOnInstallDay = 4,
        ActiveDepositorUpToLevelX = 5,
        ReachLevelX = 6,
        RewardedVideoX = 7,
        MilestoneSecondsOnRD = 8,
        InvitedXFriends = 9,
        BecomeDepositorX = 10,
        DailyEventAchieved = 11,
        AllFriendsInvited = 12
    }

    public enum RangeEventType
    {
        DepositFromXToY = 1
    }

    /// <summary>
    /// The type is shifted left 16 bits so the event value fits in the low bits. This keeps keys
    /// distinct only while values stay within 0..65535.
    /// </summary>
    private const int SHIFT_VALUE = 16;

    [SerializeField]
    private EventSettings[] _events;

    [SerializeField]
    private RangeEventSettings[] _rangeEvents;

    /// <summary>
    /// Built on demand by CreateDictionary and null until the first lookup. Edits to _events made
    /// after it is built are not picked up.
    /// </summary>
    private Dictionary<int, EventSettings> _dict;

    public EventSettings GetEventSettings(EventType type, int value = 0)
    {
        if (_dict == null)
        {
            CreateDictionary();
        }

        // For example, ReachLevelX (6) with value 10 gives 6 * 65536 + 10 = 393226.
        int key = ((int)type << SHIFT_VALUE) + value;

        return _dict.ContainsKey(key) ? _dict[key] : null;
    }

    public IEnumerable<EventSettings> GetEventSettingsRange(EventType type, int from, int to)
    {
        if (_dict == null)
        {
            CreateDictionary();
        }

        // The bounds are inclusive, and results follow the dictionary's enumeration order, not the
        // order of _events.
        foreach (var item in _dict.Values)
        {
            if (item.type == type && item.eventValue >= from && item.eventValue <= to)
            {
                yield return item;
            }
        }
    }

    public RangeEventSettings CheckForNewRangeEventSettings(RangeEventType type, float prevValue, float currentValue)
    {
        // Only the first range in array order that matches the type and contains currentValue is
        // considered, even when that range ends up returning null.
        for (int i = 0; i < _rangeEvents.Length; i++)
        {
            if (_rangeEvents[i].type == type && currentValue >= _rangeEvents[i].minValue && currentValue <= _rangeEvents[i].maxValue)
            {
                // A range is reported only when it is entered. With range 10–50, prev 5 and
                // current 20 return it, while prev 15 and current 20 return null.
                if (prevValue >= _rangeEvents[i].minValue && prevValue <= _rangeEvents[i].maxValue)
                {
                    return null;
                }
                else
                {
                    return _rangeEvents[i];
                }
            }
        }
        return null;
    }

    public void TestAll()
    {
        // Sends every configured event that has a non-empty iOS token straight to Adjust and logs
        // each token, whatever the platform.
        for (int i = 0; i < _events.Length; i++)
        {
            var token = _events[i].iosToken;
            if (!string.IsNullOrEmpty(token))
            {
                var adjEvent = new com.adjust.sdk.AdjustEvent(token);
                com.adjust.sdk.Adjust.trackEvent(adjEvent);

                Debug.Log("Track " + token);
            }
        }
    }

    private void CreateDictionary()
    {
        _dict = new Dictionary<int, EventSettings>();
        for (int i = 0; i < _events.Length; i++)
        {
            // Dictionary.Add throws if two entries share the same type and value.
            _dict.Add(((int)_events[i].type << SHIFT_VALUE) + _events[i].eventValue, _events[i]);
        }
    }
}
