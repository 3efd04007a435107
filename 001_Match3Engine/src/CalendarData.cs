/*
 * Asset holding the calendar UI templates, day backgrounds, day and month name localization lists
 * and the minimum Match-3 level. GetEventData resolves an event id through the game's special
 * events to that event's CalendarPart.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Objects/Calendar/CalendarData")]
public class CalendarData : ScriptableObject
{
    #region UI fields

    [Header("UI")] 
    public CalendarCell CalendarCellTemplate;

    public CalendarInfoPanelElement InfoPanelElementTemplate;
    
    public AssetBundleSprite PastDayBackground;
    public AssetBundleSprite DefaultDayBackground;
    public AssetBundleSprite CurrrentDayFrame;

    #endregion

    #region Localization

    [Header("Localization")] 
    public List<DayShortNameLocData> DaysLocalization;
    public List<MonthNameLocData> MonthLocalization;

    #endregion

    #region Conditions

    [Header("Conditions")]
    public int LevelToStart;

    #endregion

    /// <summary>
    /// Returns null when no special item has this id; otherwise returns whatever
    /// GetPart&lt;CalendarPart&gt; yields for that item.
    /// </summary>
    public CalendarPart GetEventData(string id)
    {
        CalendarPart part = null;
        
        if (MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(id) != null)
        {
            var specialEventItem = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(id);
            part = specialEventItem.GetPart<CalendarPart>();            
        }

        return part;
    }
}
