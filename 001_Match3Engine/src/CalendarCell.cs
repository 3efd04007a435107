/*
 * Fills one calendar day cell with the day number, the localized short weekday name, a background
 * chosen by comparing the day with the controller's current date, and as many event icons as there
 * are placements. Init first resets every optional element, then sets the state, then fills the
 * icons. That order lets FillIcons read State, so a past day never takes the highlighted look; the
 * day's highlighted event is the cell's CalendarPart, whose text the tooltip shows. The controller is
 * fetched lazily from GameController and cached.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CalendarCell : MonoBehaviour
{
    [SerializeField] private TMP_Text _dayNumber;
    [SerializeField] private TMP_Text _dayName;
    [SerializeField] private TMP_Text _title;
    [SerializeField] private Image _background;
    [SerializeField] private Image[] _eventIconsPlacements;
    [SerializeField] private Image _plusIconPlacement;
    [SerializeField] private GameObject _currentFrame;
    [HideInInspector] public int Day;
    [HideInInspector] public bool IsCurrent;
    public Button Button;
    public CalendarCellState State;
    public CalendarPart CalendarPart { get; private set; }

    private CalendarController _controller;

    public void Init(DayData data, List<CalendarPart> eventData)
    {
        Day = data.DayNumber;
        CalendarPart = null;
        _dayNumber.text = data.DayNumber.ToString();
        _dayName.text = Language.Get(Controller.Data.DaysLocalization
            .Find(x => (int)x.DayOfWeek == data.DayOfWeek).ShortNameKey.ToString(), "Common");
        _dayName.gameObject.SetActive(true);
        _title.gameObject.SetActive(false);
        _plusIconPlacement.gameObject.SetActive(false);
        _currentFrame.gameObject.SetActive(false);
        foreach (Image placement in _eventIconsPlacements)
        {
            placement.gameObject.SetActive(false);
        }
        SetState();
        if(eventData.Count == 0)
        {
            return;
        }
        FillIcons(eventData);
    }

    private void FillIcons(List<CalendarPart> eventData)
    {
        // Higher priority comes first. With three placements and five events, the top three fill
        // the placements and the plus icon marks the overflow; the loop stops at the first extra
        // event.
        List<CalendarPart> orderedData = eventData.OrderByDescending(x => x.Priority).ToList();
        for (int i = 0; i < orderedData.Count; i++)
        {
            if (i < _eventIconsPlacements.Length)
            {
                _eventIconsPlacements[i].gameObject.SetActive(true);
                _eventIconsPlacements[i].sprite = orderedData[i].Icon.GetSource();
                _eventIconsPlacements[i].SetNativeSize();
            }
            else
            {
                _plusIconPlacement.gameObject.SetActive(true);
                break;
            }
        }

        // Only an event with priority exactly 1 gives the cell its own background and title. A
        // past cell keeps the past background even then.
        CalendarPart priorityData = orderedData.Find(x => x.Priority == 1);
        bool hasPriorityData = priorityData != null;
        if (hasPriorityData && State != CalendarCellState.Past)
        {
            SetWithPriority(priorityData);
        }
    }

    private void SetState()
    {
        // Only the day of the month is compared, so the cells assume the same month as
        // CurrentDate. The current day gets the frame but no state or background change here, so
        // State keeps its prior value.
        if (Day > Controller.CurrentDate.Day)
        {
            SetDefault();
        }
        if (Day < Controller.CurrentDate.Day)
        {
            SetPast();
        }
        if (Day == Controller.CurrentDate.Day)
        {
            SetCurrent(true);
        }
    }

    public CalendarController Controller
    {
        get
        {
            if (_controller == null)
            {
                _controller = GameController.Instance.Calendar;
            }
            return _controller;
        }
    }

    private void SetDefault()
    {
        State = CalendarCellState.Default;
        _background.sprite = Controller.Data.DefaultDayBackground.GetSource();
    }

    private void SetWithPriority(CalendarPart data)
    {
        CalendarPart = data;
        _title.gameObject.SetActive(true);
        _background.sprite = data.CalendarCellBackground.GetSource();
        _title.text = Language.Get(data.TitleLockalizationKey, data.TitleLocalizationSheet);
    }


    private void SetPast()
    {
        State = CalendarCellState.Past;
        _background.sprite = Controller.Data.PastDayBackground.GetSource();
        // Past is the only state that disables the cell's button.
        Button.interactable = false;
    }

    public void SetCurrent(bool value)
    {
        IsCurrent = value;
        _currentFrame.SetActive(value);
    }

}
