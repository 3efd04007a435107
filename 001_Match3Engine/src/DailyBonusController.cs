/*
 * Runs a daily login streak for players who have reached a minimum match-3 level, and pays out
 * each day's reward lists. The counters are kept in StorageController's DailyBonus record, and the
 * settings come from a DailyBonusData asset that is loaded from a bundle on first use.
 * UpdateDailyBonus is reached through Refresh and TryShowDialog. It compares today's local date,
 * taken from server time or from the local clock, with the stored date and then moves the streak
 * forward or resets it. UI elements are registered with AddElement. GetRewardElements selects the
 * unclaimed ones, and GetDailyBonusReward pays out an element, animates it, and records the claim.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

public class DailyBonusController : IGameUnit, IGameServerEventHandler
{
    private DailyBonusData _data = null;

    /// <summary>
    /// Holds the LastUpdateDate value from the last time the popup was queued, so the popup opens
    /// at most once per update date for this instance. It starts at 0.
    /// </summary>
    private int _shownDate;

    public bool Disabled;

    public bool IsAvailable
    {
        get
        {
            // With minLevelToStart set to 11, players at level 11 or higher pass this check.
            return MonoSingleton<StorageController>.Instance.Progress.Match3Level >= Data.minLevelToStart;
        }
    }

    public bool IsIconAvailable
    {
        get { return IsAvailable && CheckIconAvailable; }
    }

    public bool IsReliable
    {
        get
        {
            // With the local bonus system on, server time reliability is ignored.
            if (IsLocalSystemActivated())
                return true;
            return GameServer.Instance.GetServerTime().status == GameServerTimerStatus.Reliable;
        }
    }

    private bool CheckIconAvailable
    {
        // True when the streak counter is ahead of the last claimed day, meaning there is an
        // unclaimed day.
        get { return CurrentDay > LastRewardDay; }
    }

    List<UIDailyBonusElement> _elements = new List<UIDailyBonusElement>();

    public int CurrentDay
    {
        get { return MonoSingleton<StorageController>.Instance.DailyBonus.DaysCounter; }
        set
        {
            // Stores the value first, then clamps it to maxDayCount. With maxDayCount 25, setting
            // 26 stores 25.
            MonoSingleton<StorageController>.Instance.DailyBonus.DaysCounter = value;
            if (MonoSingleton<StorageController>.Instance.DailyBonus.DaysCounter > Data.maxDayCount)
                MonoSingleton<StorageController>.Instance.DailyBonus.DaysCounter = Data.maxDayCount;
        }
    }

    public int ExtraRewardId
    {
        get { return MonoSingleton<StorageController>.Instance.DailyBonus.ExtraRewardId; }
        set { MonoSingleton<StorageController>.Instance.DailyBonus.ExtraRewardId = value; }
    }

    public bool HasAvailableExtraReward
    {
        get
        {
            // True while ExtraRewards has an entry for the current id. Claiming an extra element
            // increments the id, so the extras are used in id order until no entry matches.
            var extraReward = Data.GetExtraReward(ExtraRewardId);
            return extraReward != null;
        }
    }

    public int LastRewardDay
    {
        get { return MonoSingleton<StorageController>.Instance.DailyBonus.LastRewardDay; }
        set {
            // Clamped to maxDayCount in the same way as CurrentDay.
            MonoSingleton<StorageController>.Instance.DailyBonus.LastRewardDay = value;
            if (MonoSingleton<StorageController>.Instance.DailyBonus.LastRewardDay > Data.maxDayCount)
                MonoSingleton<StorageController>.Instance.DailyBonus.LastRewardDay = Data.maxDayCount;
        }
    }

    public int LastUpdateDate
    {
        get { return MonoSingleton<StorageController>.Instance.DailyBonus.LastDateUpdated; }
        set { MonoSingleton<StorageController>.Instance.DailyBonus.LastDateUpdated = value; }
    }

    public DailyBonusData Data
    {
        get
        {
            // Loaded once and then cached. If the lookup yields null, the next access tries again.
            if (_data == null)
                _data = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<DailyBonusData>("base_ui", "DailyBonusData", true);
            return _data;
        }
    }

    public void AddElement(UIDailyBonusElement element)
    {
        _elements.Add(element);
    }

    public void ClearElements()
    {
        _elements.Clear();
    }

    public void Refresh()
    {
        // Below the level threshold, or while offline, the stored counters are left unchanged.
        if (!IsAvailable || !GameServer.Instance.IsOnline())
            return;
        UpdateDailyBonus();
    }

    public string GetNextRewardSpecialNotificationKey()
    {
        // Returns null once the streak is on or past its final day, since there is no next day.
        // Otherwise it reads the entry for CurrentDay + 1.
        if(CurrentDay >= Data.maxDayCount)
            return null;
        return Data.GetRewardByDay(CurrentDay + 1).specialNotificationKey;
    }

    public bool IsLocalSystemActivated()
    {
        // The local clock is used only outside the Production environment, and only when
        // activateLocalBonusSystem is set.
        return ResourceManager.GetGeneralSettings().environment !=
               GeneralSettings.Environment.Production &&
               ResourceManager.GetGameSettings().activateLocalBonusSystem;
    }

    public void UpdateRewardDate()
    {
        // Marks the current day as claimed. When the final day is claimed, both counters drop to
        // 0. For example, with max 25, claiming day 25 gives 0/0, and the next day's update
        // advances the streak to day 1.
        LastRewardDay = CurrentDay;
        if (CurrentDay >= Data.maxDayCount)
        {
            CurrentDay = 0;
            LastRewardDay = 0;
        }
        MonoSingleton<StorageController>.Instance.SaveAll(false);
    }

    public void GetDailyBonusReward(UIDailyBonusElement uiBonusElement)
    {
        // Nothing is granted while time is unreliable or after this element has already been
        // claimed.
        if (!IsReliable || uiBonusElement.Origin.rewardReceived)
            return;

        if (uiBonusElement.IsExtraReward)
        {
            RecieveReward(uiBonusElement.Origin.dayId, uiBonusElement.Origin.extraRewardId);
        }
        else
        {
            RecieveReward(uiBonusElement.Origin.dayId);
        }

        // Each DailyBonusRewardItem under the element's reward root is animated, and then its post
        // action runs.
        var items = uiBonusElement.rewardsRoot.GetComponentsInChildren<DailyBonusRewardItem>();
        for (int j = 0; j < items.Length; j++)
        {
            PlayRewardAnimation(items[j]);
            items[j].rewardReference.DoPostAction();
        }

        uiBonusElement.button.gameObject.SetActive(false);
        // The element is marked as received before the claim is saved. The extra id moves forward
        // only after the save, so it is stored on the next save.
        uiBonusElement.Origin.rewardReceived = true;
        UpdateRewardDate();
        if (uiBonusElement.IsExtraReward)
        {
            ExtraRewardId += 1;
        }
        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs() {eventType = UIEventType.DailyBonusUpdated});
    }

    public List<UIDailyBonusElement> GetRewardElements(out float delay)
    {

        delay = 0;
        List<UIDailyBonusElement> elements = new List<UIDailyBonusElement>();
        // Elements are collected when time is reliable or the server is online.
        if (IsReliable || GameServer.Instance.IsOnline())
        {
            foreach (UIDailyBonusElement element in _elements)
            {
                // Only days up to the current streak day that are still unclaimed are collected.
                // Each one adds RewardReceiveTime to delay; for example, 3 elements at 0.5 give
                // 1.5.
                if (element.Origin.dayId <= CurrentDay && !element.Origin.rewardReceived)
                {
                    elements.Add(element);
                    delay += Data.RewardReceiveTime;
                }
            }
        }
        return elements;
    }

    public void RecieveReward(int day)
    {
        // Each reward is created, granted without a UI refresh, and tracked with a trigger id
        // built from the day. Day 3 gives "daily_bonus_3".
        var rewards = Data.GetRewardByDay(day).rewards;
        for (int j = 0; j < rewards.Count; j++)
        {
            var reward = BaseReward.CreateRewardByRewardData(rewards[j]);
            reward.ReceiveReward(new RecieveRewardData(){ dontRefreshUI = true});
            reward.TrackProductMovement(new ProductMovementSource(){ action = ProductAction.Rewarded, triggerId = string.Format("daily_bonus_{0}", day), triggerSourceId = "location"});
        }
    }

    public void RecieveReward(int day, int extraRewardId)
    {
        // Same flow as the day overload, but the rewards come from the extra entry. Id 2 is
        // tracked as "daily_bonus_extra2".
        var rewards = Data.GetExtraReward(extraRewardId).rewards;
        for (int j = 0; j < rewards.Count; j++)
        {
            var reward = BaseReward.CreateRewardByRewardData(rewards[j]);
            reward.ReceiveReward(new RecieveRewardData(){ dontRefreshUI = true});
            reward.TrackProductMovement(new ProductMovementSource(){ action = ProductAction.Rewarded, triggerId = string.Format("daily_bonus_extra{0}", extraRewardId), triggerSourceId = "location"});
        }
    }

    public void PlayRewardAnimation(UIRewardItem rewardItem)
    {
        MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(rewardItem.rewardReference, rewardItem.iconRect, null, null);
    }

    public void UpdateDailyBonus()
    {
        // The local UTC offset is added to the server's UTC time to get the local calendar date.
        // With +3h, 22:00 UTC becomes the next local day.
        var timeDif = DateTime.Now - DateTime.UtcNow;
        var serverTime = (IsLocalSystemActivated() ? DateTimeUtils.GetCurrentTime() : GameServer.Instance.GetServerTime().value);
        var currentData = (DateTimeUtils.UnixTimeToDateTime(serverTime) + timeDif).Date;
        var lastUpdateData = DateTimeUtils.UnixTimeToDateTime(LastUpdateDate).Date;
        // A negative gap, such as after the clock moves back, counts as 0 and changes nothing.
        var daysBetween = (currentData - lastUpdateData).Days < 0 ? 0 : (currentData - lastUpdateData).Days;
        if (daysBetween == 0)
            return;

        // A gap of exactly one day advances the streak. A gap of two or more days restarts it at
        // day 1 with no days claimed.
        if (daysBetween == 1)
        {
            CurrentDay += 1;
        }
        else
        {
            CurrentDay = 1;
            LastRewardDay = 0;
        }
        // Stores local midnight as Unix time, so later comparisons work on whole dates.
        LastUpdateDate = DateTimeUtils.DateTimeToUnixTime(currentData);
        MonoSingleton<StorageController>.Instance.SaveAll(false);
    }

    public int GetNextRewardTimeLeft()
    {
        // Seconds until local midnight. At 23:00 this returns 3600.
        var tomorrow = DateTime.Now.AddDays(1).Date;
        var timeToNextReward = (int)(tomorrow - DateTime.Now).TotalSeconds;
        return timeToNextReward;
    }

    /// <summary>
    /// In the garden, the first start of a day opens the bonus's popup once, with the day's reward.
    /// </summary>
    public void TryShowDialog()
    {
        // The popup is only considered in the location state, and only while the GameUI window
        // exists.
        if (!MonoSingleton<GameController>.Instance.IsLocationState || !UIMainController.HasInstance || !UIMainController.Instance.HasWindow("GameUI"))
            return;
        Refresh();
        // Refresh runs first so the counters are current. The popup then needs a level above the
        // threshold, an unclaimed day, reliable time, and a date it hasn't been shown for.
        if (!IsAvailable || !IsIconAvailable || !IsReliable || _shownDate == LastUpdateDate)
            return;
        _shownDate = LastUpdateDate;
        var dialogs = ManagerLocator.Get<IDialogManager>();
        // Skips queuing when the daily bonus dialog is already open or already waiting, so it is
        // never added twice.
        if (!dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS) && !dialogs.IsDialogueQueued(UIConstants.DIALOG_DAILY_BONUS))
            dialogs.OpenInQueue<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS);
    }

    public void OnGameServerTimerUpdated()
    {
        // A server time update can make time reliable, so the popup is checked again.
        TryShowDialog();
    }

    /// <summary>
    /// This handler and the ones below have empty bodies, so those events leave the bonus
    /// unchanged.
    /// </summary>
    public void OnCheckDataReceived(CheckData checkData)
    {
    }

    public void OnM3TournamentDataReceived(List<M3Tournaments.M3TournamentDTO> m3Tournaments)
    {
    }

    public void ConnectionStatusChanged(bool isConnected)
    {
    }

    public void OnGameStart()
    {

    }

    public void OnGameReset()
    {

    }

    public void OnLevelChanged(string levelName)
    {

    }

    public void OnGameEvent(GameEventArgs args)
    {

    }
}
