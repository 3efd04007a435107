/*
 * Drives one day's tile in the daily bonus list. Init fills in the day number, turns on the
 * countdown only for the day after the bonus's current day, and sets the check mark and button
 * from whether the reward was received. The countdown runs through a UIUpdater that calls
 * UpdateTimerText, which reads the remaining seconds from the GameController singleton's
 * DailyBonus. Clicking an unclaimed tile plays the check mark tween and locks the button.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DailyBonusPreset : MonoBehaviour
{
    public RectTransform rewardsRoot;
    public TextMeshProUGUI dayText;
    [SerializeField] 
    public Button button;
    [SerializeField]
    private UIUpdater _timer;
    [SerializeField]
    private TMP_Text _timerText;
    [SerializeField]
    private DOTweenAnimation checkMark;

    public void SetTimer(bool status)
    {
        _timer.gameObject.SetActive(status);
        if (status)
        {
            StartTimer();
        }
    }

    public void StartTimer()
    {
        if (_timer != null)
        {
            _timer.StopUpdater();
            _timer.StartUpdater(UpdateTimerText, 1f);
        }
    }

    public void AddListener(UnityAction action)
    {
        if (button != null)
        {
            button.onClick.AddListener(action);
        }
    }
    
    private void UpdateTimerText()
    {
        var secondsLeft = MonoSingleton<GameController>.Instance.DailyBonus.GetNextRewardTimeLeft();
        secondsLeft = secondsLeft < 0 ? 0 : secondsLeft;
        if (secondsLeft >= 0)
        {
            // Negative values are clamped to zero first, and only the hours and minutes parts are
            // shown, so 3725 seconds reads as 1 hour and 2 minutes in the localized format.
            TimeSpan ts = new TimeSpan(0, 0, secondsLeft);
            String timeFormat = Language.Get("TimerFormat.Hours", "Common");
            _timerText.text = string.Format(timeFormat, ts.Hours, ts.Minutes);
        }
    }

    public void SetDayText(int dayId)
    {
        dayText.text = dayId.ToString();
    }

    public void OnButtonClick()
    {
        if (checkMark != null)
        {
            checkMark.gameObject.SetActive(true);
            // Scale starts at zero so the tween with id "start" replays from nothing each time.
            checkMark.transform.localScale = Vector3.zero;
            checkMark.DORestartById("start");
        }
        button.interactable = false;
    }
    
    public void Init(int dayId, bool rewardReceived)
    {
        SetDayText(dayId);
        var currentPreset = MonoSingleton<GameController>.Instance.DailyBonus.CurrentDay + 1;
        SetTimer((dayId == currentPreset));
        if (checkMark != null)
        {
            checkMark.gameObject.SetActive(rewardReceived);
        }

        if (button != null)
        {
            button.interactable = !rewardReceived;
        }
        if (!rewardReceived)
        {
            AddListener(OnButtonClick);
        }
    }
    
    
}
