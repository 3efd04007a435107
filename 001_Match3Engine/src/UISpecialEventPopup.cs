/*
 * Base popup for a special event with an optional countdown and a play button. Init must run
 * before the window opens: it stores the event and, through OnInit and InitElements, shows and
 * starts the timer only for timed events. OpenWindow then calls UpdateElements, which subclasses
 * override. The play button closes the popup and forwards to the event's first part that handles
 * popup actions.
 */
using UnityEngine;
using TMPro;

public class UISpecialEventPopup : UIPopupWindow
{
	[Header("UISpecialEventPopup")]

    public TMP_Text timerTextElement;
    public UIUpdater timerUpdater;

    public TMP_Text descriptionText;

    protected SpecialEventItem m_SpecialEvent;

    protected bool init = false;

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
        if (timerUpdater == null)
        {
            // Falls back to an updater on the timer text object when none is assigned.
            timerUpdater = timerTextElement.GetComponent<UIUpdater>();
        }
        // Stopping first keeps a single running tick even if InitElements runs again.
        timerUpdater.StopUpdater();
        timerUpdater.StartUpdater(UpdateTimerText, 1f);
    }

    protected void UpdateTimerText()
    {
        int secondsLeft = GetSecondsLeft();
        // Negative time shows as zero.
        secondsLeft = secondsLeft < 0 ? 0 : secondsLeft;
        if (secondsLeft >= 0)
        {
            System.TimeSpan spentTime = new System.TimeSpan(0, 0, secondsLeft);
            int days = spentTime.Days;
            int hours = spentTime.Hours;
            // A day or more uses the days format with days and hours; 90061 seconds is 1 day, 1
            // hour, 1 minute and 1 second, formatted with 1 and 1.
            if (days != 0)
            {
                string timeFormat = Language.Get("TimerFormat.Days", "Common");
                timerTextElement.text = string.Format(timeFormat, days, hours);
                return;
            }
            // Under a day, 3725 seconds gives hours 1 and minutes 2. Under an hour, 125 seconds
            // gives minutes 2 and seconds 5.
            if (hours != 0)
            {
                string timeFormat = Language.Get("TimerFormat.Hours", "Common");
                timerTextElement.text = string.Format(timeFormat, hours, spentTime.Minutes);
            }
            else
            {
                string timeFormat = Language.Get("TimerFormat.Minutes", "Common");
                timerTextElement.text = string.Format(timeFormat, spentTime.Minutes, spentTime.Seconds);
            }
        }
    }

    protected virtual int GetSecondsLeft()
    {
        return m_SpecialEvent.GetSecondsLeft();
    }

    public virtual void OnStartLevel()
    {
        CloseWindow();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();

        UpdateElements();
    }

    public void OnPlayButtonClick()
    {
        CloseWindow();

        // Takes the first part that implements IPopupActionHanlder; with none, the play button
        // only closes the popup.
        IPopupActionHanlder actionPart = m_SpecialEvent.GetPart<EventPart>(x => x is IPopupActionHanlder) 
                                            as IPopupActionHanlder;

        if(actionPart != null)
        {
            actionPart.OnPopupAction();
        }
    }
}
