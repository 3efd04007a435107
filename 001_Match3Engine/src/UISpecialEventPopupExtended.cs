/*
 * Special event popup like UISpecialEventPopup that also caches the event's level and reward parts
 * when initialized, with ReceivReward applying a reward through the reward part. Init must come
 * before OpenWindow, since the timer, UpdateElements and ReceivReward read the cached event and
 * parts. The countdown refreshes once a second and switches between the day, hour and minute
 * formats as time runs down.
 */
using UnityEngine;
using TMPro;

public class UISpecialEventPopupExtended : UIPopupWindow
{
    public TMP_Text timerTextElement;
    public UIUpdater timerUpdater;
    public UIProgress progressBar;

    public TMP_Text descriptionText;

    protected SpecialEventItem m_SpecialEvent;
    protected LevelEventPart m_LevelPart;
    protected RewardPart m_RewardPart;

    protected bool init = false;

    public void Init(SpecialEventItem specialEvent)
    {
        m_SpecialEvent = specialEvent;
        // Both parts are looked up once per Init and cached for later calls.
        m_LevelPart = m_SpecialEvent.GetPart<LevelEventPart>();
        m_RewardPart = m_SpecialEvent.GetPart<RewardPart>();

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
        if(m_LevelPart != null)
        {
            
        }
    }

    protected virtual void StartTimer()
    {
        if (timerUpdater == null)
        {
            // Without an assigned updater, one is taken from the timer text object.
            timerUpdater = timerTextElement.GetComponent<UIUpdater>();
        }
        // Stopped before starting so that re-initializing does not add a second tick.
        timerUpdater.StopUpdater();
        timerUpdater.StartUpdater(UpdateTimerText, 1f);
    }

    protected void UpdateTimerText()
    {
        int secondsLeft = GetSecondsLeft();
        // Time past the end shows as zero.
        secondsLeft = secondsLeft < 0 ? 0 : secondsLeft;
        if (secondsLeft >= 0)
        {
            System.TimeSpan spentTime = new System.TimeSpan(0, 0, secondsLeft);
            int days = spentTime.Days;
            int hours = spentTime.Hours;
            // The days format applies from a full day: exactly 86400 seconds gives 1 day and 0
            // hours.
            if (days != 0)
            {
                string timeFormat = Language.Get("TimerFormat.Days", "Common");
                timerTextElement.text = string.Format(timeFormat, days, hours);
                return;
            }
            // Under a day the hours format is used (7200 seconds gives 2 and 0). Under an hour the
            // minutes format is used (59 seconds gives 0 and 59).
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

    protected virtual void ReceivReward(int reward)
    {
        // Passes the value on unchanged to the reward part.
        m_RewardPart.ApplyRewardForCurrentLevel(reward);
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

    public override void CloseWindow()
    {
        base.CloseWindow();
    }
}
