/*
 * Builds the current month's calendar of special events from a server response and keeps it in one
 * shared list. A reload is requested on game reset and whenever the connection status changes. The
 * callback refills the list, takes the reference date from server time or from the local clock,
 * and keeps only dates in that month. Each day keeps only event ids that have a calendar part and
 * whose special item passes its availability conditions. Calendar settings are read lazily from
 * the "calendar" asset bundle.
 */
using Assets.Scripts.Core;
using System;
using System.Collections.Generic;

public class CalendarController : IGameUnit
{
    #region Values & Properties

    private CalendarData _data;

    public CalendarData Data
    {
        get
        {
            // Stays null until the "calendar" bundle is loaded; the lookup is retried on each
            // access until it succeeds, and is then cached.
            if (_data == null && MonoSingleton<AssetBundlesLoader>.Instance.IsAssetBundleLoaded("calendar"))
            {
                _data = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<CalendarData>("calendar", "CalendarData", true);
            }
            return _data;
        }
    }

    private DailyBonusController _dailyBonus;

    public DailyBonusController DailyBonus
    {
        get
        {
            if (_dailyBonus == null)
            {
                _dailyBonus = MonoSingleton<GameController>.Instance.DailyBonus;
            }
            return _dailyBonus;
        }
    }
    
    /// <summary>
    /// One list instance for the controller's lifetime: reloads clear and refill it in place, so
    /// references handed out earlier stay current.
    /// </summary>
    private List<DayData> _daysData = new List<DayData>();

    public List<DayData> DaysData
    {
        get
        {
            return _daysData;
        }
    }

    public DateTime CurrentDate;

    public bool IsAvailable => MonoSingleton<StorageController>.Instance.Progress.Match3Level >= Data.LevelToStart;

    #endregion

    #region Methods

    public void LoadDataFromServer()
    {
        GameServer.Instance.SpecialEvents.GetSpecialEventsCalendar(OnGotSpecialEventsCalendar);
    }


    void OnGotSpecialEventsCalendar(SpecialEventsCalendarDTO[] array)
    {
        // A null response leaves the previous days untouched.
        if (array == null)
            return;

        _daysData.Clear();
        var unix = GameServer.Instance.GetServerTime().value;

        // When the daily bonus local system is active, the device clock replaces server time as
        // the reference date.
        if (DailyBonus.IsLocalSystemActivated())
            unix = DateTimeUtils.GetCurrentTime();

        CurrentDate = DateTimeUtils.UnixTimeToDateTime(unix);
        for (int i = 0; i < array.Length; i++)
        {
            var element = array[i];
            var date = Convert.ToDateTime(element.date);

            // Dates outside the reference month are dropped; kept dates are added even when none
            // of their events qualify.
            if (date.Month != CurrentDate.Month)
                continue;
            var dayData = new DayData
            {
                DayNumber = date.Day,
                DayOfWeek = (int)date.DayOfWeek,
            };
            if (element.events.Length > 0)
            {
                foreach (var ev in element.events)
                {
                    var evid = ev.id;
                    // An id is kept only if CalendarData finds a CalendarPart for it and its
                    // special item passes IsAvailableConditionsOnly.
                    if (Data.GetEventData(evid) != null && MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(evid).IsAvailableConditionsOnly())
                        dayData.EventsId.Add(ev.id);
                }
            }

            _daysData.Add(dayData);
        }
    }

    public DayData GetDaysData(int dayNumber)
    {
        // Returns the first day with that number, or null when none matches.
        return DaysData.Find(x => x.DayNumber == dayNumber);
    }

    public List<DayData> GetDaysData()
    {
        // Returns the live list, not a copy.
        var allFriendTowerTasks = DaysData;
        return allFriendTowerTasks;
    }
    

    #endregion 

    #region IGameUnit

    public void OnGameStart()
    {
    }

    public void OnGameReset()
    {
        LoadDataFromServer();
    }

    public void OnGameEvent(GameEventArgs args)
    {
        if (args.eventType == GameEventType.ConnectionStatusChanged)
            LoadDataFromServer();
    }

    #endregion
}

public class DayData
{
    public int DayNumber;
    public int DayOfWeek;
    public List<string> EventsId = new List<string>();
}
