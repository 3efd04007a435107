/*
 * Bank card for the subscription offer. InitView stores the event and the click callback, switches
 * between the see-more and purchased buttons, and builds one UI reward per reward part: coins
 * under their own root, the rest in the layout. When the subscription is purchased, a UI updater
 * drives UpdateTimerText, which shows the time left until the end date. Once no time remains, it
 * switches back to the see-more button.
 */
using System;
using Core.GameSubscription;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UISubscriptionsBankPack : MonoBehaviour
{
    [Header("Rewards")]
    [SerializeField] private RectTransform _rewardsLayout;
    [SerializeField] private RectTransform _coinsRewardRoot;

    [Header("Buttons")]
    [SerializeField] private GameObject _seeMoreButton;
    [SerializeField] private GameObject _purchasedButton;

    [Header("Texts")]
    [SerializeField] private TMP_Text _purchasedText;
    [SerializeField] private UIUpdater _uiUpdater;
    [Header("Prefab Getter")]
    [SerializeField] private AssetBundleScriptableObject _prefabGetterSO;
    
    private SubscriptionsRewardPrefabGetter _prefabGetter;
    
    public SubscriptionsRewardPrefabGetter PrefabGetter
    {
        get
        {
            if (_prefabGetter == null)
            {
                // Loaded lazily from the bundle and cached after the first successful cast.
                _prefabGetter = _prefabGetterSO.GetSource() as SubscriptionsRewardPrefabGetter;
            }
            return _prefabGetter;
        }
    }

    private SubscriptionEvent _subscriptionEvent;
    
    private UiReward _coinsReward;
    /// <summary>
    /// Views of the non-coin rewards, in part order.
    /// </summary>
    private List<UiReward> _otherRewards = new List<UiReward>();
    private Action _onClick;

    public void InitView(SubscriptionEvent item, Action onClick)
    {
        _subscriptionEvent = item;
        _onClick = onClick;

        UpdateView();
        UpdateRewards();
    }

    public void OnSeeMoreClick()
    {
        _onClick?.Invoke();
    }

    public void UpdateView()
    {
        SetButtonView(MonoSingleton<SubscriptionMainManager>.Instance.SubscriptionPurchased());

        // Without a purchase, only the see-more button is shown and the updater is not restarted.
        if (!MonoSingleton<SubscriptionMainManager>.Instance.SubscriptionPurchased())
        {
            return;
        }
        
        // Stopping first means each UpdateView call restarts the timer text updates.
        _uiUpdater.StopUpdater();
        _uiUpdater.StartUpdater(UpdateTimerText);
    }
    
    private void SetButtonView(bool isPurchased)
    {
        _seeMoreButton.SetActive(!isPurchased);
        _purchasedButton.SetActive(isPurchased);
    }

    private void UpdateRewards()
    {
        foreach (EventPart part in _subscriptionEvent.GetParts<EventPart>(x => x is ISubscriptionsRewardPart))
        {
            var rewardsPart = part as SubscriptionsRewardPart;
            // A coins part of type SubscriptionsRewardPart goes under _coinsRewardRoot, and every
            // other part goes into _rewardsLayout.
            if (rewardsPart && rewardsPart.GetRewardType() == RewardType.Coins)
            {
                var part1 = part as ISubscriptionsRewardPart;
                
                _coinsReward = Instantiate(PrefabGetter.GetUiPrefab(part1.GetRewardPartType()), _coinsRewardRoot)
                    .GetComponent<UiReward>();
                _coinsReward.SetReward(part1.GetCount());
                
                AssetReferenceUtils.LoadAssets(_coinsReward.gameObject);
            }
            else
            {
                var part1 = part as ISubscriptionsRewardPart;
                
                var reward = Instantiate(PrefabGetter.GetUiPrefab(part1.GetRewardPartType())
                        , _rewardsLayout)
                    .GetComponent<UiReward>();
                reward.SetReward(part1.GetCount());

                _otherRewards.Add(reward);

                AssetReferenceUtils.LoadAssets(reward.gameObject);
            }
        }
    }
    
    protected void UpdateTimerText()
    {
        var time = 0;
        
        // time is the number of seconds left, computed as EndDate minus the current time, and
        // clamped to 0 on the next line.
        time = MonoSingleton<SubscriptionMainManager>.Instance.SubscriptionPurchased() 
            ? (MonoSingleton<SubscriptionMainManager>.Instance.GetSubscription().EndDate - DateTimeUtils.GetCurrentTime()) 
            : 0;

        time = time >= 0 ? time : 0;

        if (time > 0)
        {
            // Example: 93784 s is 1 day, 2 h, 3 min, 4 s, shown with the days format as (1, 2).
            // 7384 s is 2 h, 3 min, 4 s, shown with the hours format as (2, 3).
            var timeSpan = new TimeSpan(0, 0, time);

            var days = timeSpan.Days;
            var hours = timeSpan.Hours;

            if (days != 0)
            {
                var format = Language.Get("TimerFormat.Days", "Common");
                
                _purchasedText.text = string.Format(format, days, hours);
            }
            else if (hours != 0)
            {
                var format = Language.Get("TimerFormat.Hours", "Common");
                
                _purchasedText.text = string.Format(format, hours, timeSpan.Minutes);
            }
            else
            {
                // Under an hour, minutes and seconds are shown; for example, 125 s gives (2, 5).
                var format = Language.Get("TimerFormat.Minutes", "Common");
                
                _purchasedText.text = string.Format(format, timeSpan.Minutes, timeSpan.Seconds);
            }
        }
        else
        {
            // With no time left, or no purchase, the card switches back to the see-more button.
            SetButtonView(false);
        }
    }
}
