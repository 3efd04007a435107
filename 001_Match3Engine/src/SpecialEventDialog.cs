/*
 * Base dialog for special events. OnOpen initialises from a SpecialEventItem in param[0], then
 * always calls UpdateElements. Init stores the event and calls OnInit, which starts a per-second
 * countdown in the timer text for timed events and hides that text otherwise. Subclasses override
 * OnInit, UpdateElements and GetSecondsLeft to change this setup.
 */
using System;
using UI;
using Assets.Scripts.Analytics;
using UnityEngine.UI;
using UnityEngine;

public class SpecialEventDialog : BaseDialog
{
    [HeaderAttribute("UISpecialEventPopup")]
    public TMPro.TMP_Text timerTextElement;
    public UIUpdater timerUpdater;
    public TMPro.TMP_Text descriptionText;

    protected SpecialEventItem m_SpecialEvent;
    protected bool init = false;

    protected override void OnOpen(params object[] param)
    {
        if (param.Length >= 1 && param[0] != null)
        {
            var item = (SpecialEventItem)param[0];
            Init(item);
        }

        // This runs even when no item was passed. Overrides must therefore cope with
        // m_SpecialEvent being null.
        UpdateElements();
    }

    public void Init(SpecialEventItem specialEvent)
    {
        m_SpecialEvent = specialEvent;
        init = true;
        OnInit(specialEvent);
    }

    protected virtual void OnInit(SpecialEventItem specialEvent)
    {
        InitElements();
    }

    public virtual void InitElements()
    {
        if (timerTextElement != null)
        {
            if (m_SpecialEvent.IsTimedEvent())
            {
                timerTextElement.gameObject.SetActive(true);
                StartTimer();
            }
            else
            {
                timerTextElement.gameObject.SetActive(false);
            }
        }
    }

    public virtual void UpdateElements()
    {

    }

    protected virtual void StartTimer()
    {
        // If no updater was assigned, it falls back to the one on the timer text object.
        if (!timerUpdater)
        {
            timerUpdater = timerTextElement.GetComponent<UIUpdater>();
        }

        // Stopping first keeps repeated Init calls from stacking two tick callbacks.
        timerUpdater.StopUpdater();
        timerUpdater.StartUpdater(UpdateTimerText, 1);
    }

    protected void UpdateTimerText()
    {
        int secondsLeft = GetSecondsLeft();
        // Negative values are clamped to zero, so the check below always passes and an expired
        // timer shows zero minutes and seconds.
        secondsLeft = secondsLeft >= 0 ? secondsLeft : 0;
        if (secondsLeft >= 0)
        {
            TimeSpan ts = new TimeSpan(0, 0, secondsLeft);
            int days = ts.Days;
            int hours = ts.Hours;

            // The unit is chosen from the largest non-zero part. For 90061 seconds the Days format
            // gets (1, 1); for 3725 the Hours format gets (1, 2); for 59 the Minutes format gets
            // (0, 59).
            if (days != 0)
            {
                string hoursAbrr = Language.Get("TimerFormat.Days", "Common");
                timerTextElement.text = string.Format(hoursAbrr, days, hours);
            }
            else if(hours != 0)
            {
                string hoursAbrr = Language.Get("TimerFormat.Hours", "Common");
                timerTextElement.text = string.Format(hoursAbrr, hours, ts.Minutes);
            }
            else
            {
                string minitesAbrr = Language.Get("TimerFormat.Minutes", "Common");
                timerTextElement.text = string.Format(minitesAbrr, ts.Minutes, ts.Seconds);
            }
            
        }
    }

    protected virtual int GetSecondsLeft()
    {
        return m_SpecialEvent.GetSecondsLeft();
    }

    public virtual void OnStartLevel()
    {
        Close();
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// This performs the closing steps directly: it reports a None callback, marks the dialog
    /// closed, plays the close animation and destroys the UI after 0.5 seconds. Then it hands the
    /// action to the event's popup action handler.
    /// </summary>
    public void OnPlayButtonClick()
    {
        if (OnClose != null)
            OnClose(new PopupCallbackParameters() { CallbackType = PopupCallbackType.None });

        IsOpened = false;
        deleteCoroutine = DestroyUI(0.5f);
        if (_dialogAnimation != null) _dialogAnimation.Play(_closeAnimationName);
        StartCoroutine(deleteCoroutine);

        var popupActionHanlder = m_SpecialEvent.GetPart<EventPart>(x => x is IPopupActionHanlder) as IPopupActionHanlder;
        if (popupActionHanlder != null) popupActionHanlder.OnPopupAction();
    }
}
