/*
 * Shows a special event's dialog. OnOpen takes the event item from param[0] and optional
 * UISpecialEventParams from param[1], passes them to OpenWindow, and then loads the UI asset
 * references if any are set. OpenWindow stores the event and, when a timer updater is assigned,
 * shows a countdown that refreshes every second, but only for timed events. The play button closes
 * the dialog and forwards the action to the event's popup action handler part.
 */
using DG.Tweening;
using Match3Engine;
using UnityEngine;

public class BaseDialogEventDialog : BaseDialog
{
    [SerializeField] UIUpdater _timerUpdater;
    [SerializeField] TMPro.TMP_Text _timerText;

    protected SpecialEventItem _specialEvent;
    public UIAssetReferences assetReferences;

    protected override void OnOpen(params object[] param)
    {
        SpecialEventItem specialEventItem = null;
        UISpecialEventParams parameters = null;
        // Both casts are unchecked, so an argument of the wrong type throws instead of being
        // ignored.
        if (param.Length >= 1 && param[0] != null)
        {
            specialEventItem = (SpecialEventItem) param[0];
        }
        if (param.Length >= 2 && param[1] != null)
        {
            parameters = (UISpecialEventParams)param[1];
        }
        // Parameters without an event item open nothing, although asset loading below still runs.
        if(specialEventItem != null && parameters != null)
        {
            OpenWindow(specialEventItem, parameters);
        }
        else if (specialEventItem != null)
        {
            OpenWindow(specialEventItem);
        }
        
        if(assetReferences != null)
        {
            assetReferences.LoadAssets();
        }
    }

    public virtual void OpenWindow(SpecialEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        _specialEvent = specialEvent;

        if(_timerUpdater != null)
            UpdateTimer();
    }

    public override void Close()
    {
        base.Close();

        if(_timerUpdater != null)
            _timerUpdater.StopUpdater();
    }

    public void OnPlayButtonClick()
    {
        Close();
        var popupActionHanlder = _specialEvent.GetPart<EventPart>(x => x is IPopupActionHanlder) as IPopupActionHanlder;
        if (popupActionHanlder != null) popupActionHanlder.OnPopupAction();
    }

    #region [TIMER_METHODS]

    private void UpdateTimer()
    {
        bool isActiveTimer = _specialEvent.IsTimedEvent();
        _timerUpdater.gameObject.SetActive(isActiveTimer);

        if(isActiveTimer)
        {
            // The end date is captured once, so each tick compares the same deadline with the
            // current server time.
            var endTime = _specialEvent.EndDate;
            _timerUpdater.StartUpdater(() => UpdateTime(endTime), 1);
        }
    }

    private void UpdateTime(int endTournamentTime)
    {
        // The result goes negative once the deadline passes. The updater stops on the first tick
        // below one second, so the text stays at its last value.
        var timeLeft = endTournamentTime - GameServer.Instance.GetServerTime().value;
        _timerText.text = TextUtils.SecondsToText(timeLeft);

        if (timeLeft < 1)
        {
            _timerUpdater.StopUpdater();
        }
    }


    #endregion
}
