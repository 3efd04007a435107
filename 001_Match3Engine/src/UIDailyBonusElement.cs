/*
 * Builds one day card of the daily bonus popup. Init must run first: it records whether the day is
 * unlocked, marks days already claimed, sets the day labels and starts the countdown on the card
 * for the day after the current one. SetReward or SetExtraReward then fill rewardsRoot with reward
 * item prefabs that take the unlocked or locked look from that state. Clicking the claim button
 * only plays the check mark animation, and the countdown text refreshes every second from the
 * shared DailyBonus state.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyBonusElement : UIObject<DailyBonusElement>
{
    public TextMeshProUGUI dayText;
    public TextMeshProUGUI dayTextLocked;
    public RectTransform rewardsRoot;

    [SerializeField]
    private GameObject _defaultBack;
    [SerializeField]
    private GameObject _disabledBack;
    [SerializeField]
    private DOTweenAnimation checkMark;

    [SerializeField]
    public Button button;
    [SerializeField]
    private UIUpdater _timer;
    [SerializeField]
    private TMP_Text _timerText;

    /// <summary>
    /// Set by Init and read by SetReward and SetExtraReward, so reward items get the right look
    /// only if Init ran before them.
    /// </summary>
    private bool _isEnabled = false;

    [HideInInspector]
    public bool IsShopItem;
    [HideInInspector]
    public bool IsExtraReward;

    public void Init(bool status, int dayId, DailyReward reward)
    {
        AssetReferenceUtils.LoadAssets(gameObject);
        _isEnabled = status;
        var isCurrent = dayId == MonoSingleton<GameController>.Instance.DailyBonus.CurrentDay;
        IsShopItem = reward.rewards.Any(x => x.type == RewardType.ShopItem);

        // Only extra rewards copy their id onto Origin; other rewards leave Origin.extraRewardId
        // as it was.
        var extraReward = reward as DailyExtraReward;
        IsExtraReward = extraReward != null;
        if (IsExtraReward)
        {
            Origin.extraRewardId = extraReward.extraRewardId;
        }

        _defaultBack.SetActive(status);
        _disabledBack.SetActive(!status);
        button.gameObject.SetActive(status);

        button.onClick.AddListener(OnButtonClick);

        // A day counts as claimed when it is unlocked and not past LastRewardDay: with
        // LastRewardDay 3, the unlocked cards for days 1 to 3 show the check mark instead of the
        // button.
        if (status && dayId <= MonoSingleton<GameController>.Instance.DailyBonus.LastRewardDay)
        {
            checkMark.gameObject.SetActive(true);
            button.gameObject.SetActive(false);
            Origin.rewardReceived = true;
        }

        // Only the current day reads as today, and in that case dayTextLocked keeps whatever text
        // it already had.
        if (!isCurrent)
        {
            dayText.text = string.Format(Language.Get("DailyBonus.Day", "Journal"), dayId);
            dayTextLocked.text = string.Format(Language.Get("DailyBonus.Day", "Journal"), dayId);
        }
        else
        {
            dayText.text = Language.Get("DailyBonus.Today", "Journal");
        }

        // Only the card right after the current day counts down: with CurrentDay 4, the timer
        // appears on the day 5 card.
        SetTimer(dayId == MonoSingleton<GameController>.Instance.DailyBonus.CurrentDay + 1);
    }

    /// <summary>
    /// Looks up a prefab for each reward type in the DailyBonus data, and a reward whose source is
    /// null gets no item on the card.
    /// </summary>
    public void SetReward(List<RewardData> rewards)
    {
        foreach (var currentReward in rewards)
        {
            var obj = MonoSingleton<GameController>.Instance.DailyBonus.Data.GetRewarAsset(currentReward.type)
                .Item;

            var source = obj.GetSource();
            if (source != null)
            {
                var go = Instantiate(source);
                var instance = go.GetComponent<DailyBonusRewardItem>();
                AssetReferenceUtils.LoadAssets(instance.gameObject);
                instance.SetPreset(_isEnabled);
                instance.SetReward(currentReward);
                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position under rewardsRoot.
                instance.transform.SetParent(rewardsRoot, false);
            }
        }
    }

    /// <summary>
    /// Unlike SetReward, every reward here uses the same prefab, chosen by the extra reward id
    /// rather than by reward type.
    /// </summary>
    public void SetExtraReward(List<RewardData> rewards, int id)
    {
        foreach (var currentReward in rewards)
        {
            var obj = MonoSingleton<GameController>.Instance.DailyBonus.Data.GetExtraRewarAsset(id)
                .Item.GetSource()?.gameObject;
            if (obj != null)
            {
                var go = Instantiate(obj);
                var instance = go.GetComponent<DailyBonusRewardItem>();
                AssetReferenceUtils.LoadAssets(instance.gameObject);
                instance.SetPreset(_isEnabled);
                instance.SetReward(currentReward);
                instance.transform.SetParent(rewardsRoot, false);
            }
        }
    }

    /// <summary>
    /// Only changes visuals: the check mark starts from zero scale, so restarting the tween with id
    /// start plays its grow-in from the beginning.
    /// </summary>
    public void OnButtonClick()
    {
        checkMark.gameObject.SetActive(true);
        button.gameObject.SetActive(false);
        checkMark.transform.localScale = Vector3.zero;
        checkMark.DORestartById("start");
    }

    public void SetTimer(bool status)
    {
        if (_timer == null)
        {
            _timer = _timerText.GetComponent<UIUpdater>();
        }
        _timer.gameObject.SetActive(status);
        if (status)
        {
            StartTimer();
        }
    }

    /// <summary>
    /// Falls back to the UIUpdater on the timer text when none is assigned, and stops any running
    /// updater first so that repeated calls leave a single once-per-second callback.
    /// </summary>
    public void StartTimer()
    {
        if (_timer == null)
        {
            _timer = _timerText.GetComponent<UIUpdater>();
        }
        _timer.StopUpdater();
        _timer.StartUpdater(UpdateTimerText, 1f);
    }

    private void UpdateTimerText()
    {
        var timeLeft = MonoSingleton<GameController>.Instance.DailyBonus.GetNextRewardTimeLeft();
        // Negative time left is clamped to zero, so the label shows 0 hours 0 minutes rather than
        // a negative span; 5400 seconds, for example, shows as 1 hour 30 minutes.
        timeLeft = timeLeft >= 0 ? timeLeft : 0;
        if (timeLeft >= 0)
        {
            var timespan = new System.TimeSpan(0, 0, (int)timeLeft);
            var str = Language.Get("TimerFormat.Hours", "Common");
            _timerText.text = string.Format(str, timespan.Hours, timespan.Minutes);
        }
    }
}
