/*
 * Base window for a special event opened with its event item. It stores the item and, for timed
 * events, runs a once-per-second countdown against server time, stopping it on close. The play
 * button forwards to the event's popup action handler.
 */
using TMPro;
using UnityEngine;

public class UISpecialEventWindow : UIBaseWindow
{
    protected SpecialEventItem _specialEvent;

    [SerializeField]
    private UIUpdater _timerUpdater;

    [SerializeField]
    private TMP_Text _timerText;

    public virtual void OpenWindow(SpecialEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        base.OpenWindow();

        // Assigned after the base open; subclasses read it after their own base call.
        _specialEvent = specialEvent;

        if (_timerUpdater != null)
        {
            UpdateTimer();
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        if (_timerUpdater != null)
        {
            _timerUpdater.StopUpdater();
        }
    }

    public void OnPlayButtonClick()
    {
        CloseWindow();

        IPopupActionHanlder actionPart = _specialEvent.GetPart<EventPart>(x => x is IPopupActionHanlder) 
                                            as IPopupActionHanlder;

        if (actionPart != null)
        {
            actionPart.OnPopupAction();
        }
    }

    private void UpdateTimer()
    {
        bool isActive = _specialEvent.IsTimedEvent();
        _timerUpdater.gameObject.SetActive(isActive);
        if (isActive)
        {
            // The end time is captured once, so the countdown targets the end date as it stood at
            // open time.
            int endTime = _specialEvent.EndDate;
            _timerUpdater.StartUpdater(() => { UpdateTime(endTime); }, 1f);
        }
    }

    private void UpdateTime(int endTournamentTime)
    {
        // An end of 1000 and a server time of 940 show 60 seconds; the updater stops once less
        // than one second is left.
        int secondsLeft = endTournamentTime - GameServer.Instance.GetServerTime().value;
        _timerText.text = TextUtils.SecondsToText(secondsLeft);
        if (secondsLeft < 1)
        {
            _timerUpdater.StopUpdater();
        }
    }
}
