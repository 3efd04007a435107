/*
 * Turns push-notification reward tokens into granted rewards. ReadRewardTokens, run on game reset,
 * moves tokens from the RemoteNotifications payloads into saved progress and asks GameServer for
 * the reward lists. OnRewardDataReceived builds the token-to-RewardsList map and drains the stored
 * tokens through TryReceiveReward. Open windows get a PNRewardUpdated event after token changes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

public class PNController : IGameUnit
{
   
    #region fiealds
    
    /// <summary>
    /// Null until the server has answered; TryReceiveReward treats null as a connection error and
    /// keeps the token.
    /// </summary>
    private Dictionary<string, RewardsList> _rewardLists;

    /// <summary>
    /// One instance is reused for every PNRewardUpdated notification.
    /// </summary>
    private UIEventsArgs _pnRewardUpdated = new UIEventsArgs() { eventType = UIEventType.PNRewardUpdated };

    #endregion
    
    #region Life cycle

    public PNController()
    {
    }

    public void OnGameReset()
    {
        ReadRewardTokens();
    }

    public void OnGameStart()
    {
    }

    public void OnGameEvent(GameEventArgs args)
    {
        switch (args.eventType)
        {
            case GameEventType.LocationAssetsLoaded:
                UpdateRewardsList();
                break;
        }
    }

    #endregion
    
    #region Reward system

    public void ReadRewardTokens()
    {
        if (!MonoSingleton<StorageController>.HasInstance)
        {
            return;
        }

        // Payload entries without "reward_token" are ignored. The PN data is cleared afterwards,
        // so the same push is not read twice.
        var rewards = MonoSingleton<RemoteNotifications>.Instance.ReadPNData();
        foreach (var reward in rewards)
        {
            if (reward.ContainsKey("reward_token"))
            {
                var token = reward["reward_token"];
                MonoSingleton<StorageController>.Instance.Progress.AddRewardToken(token);
            }
        }
        MonoSingleton<RemoteNotifications>.Instance.ClearPNData();
        UpdateRewardsList();
        RaisePnRewardUpdated();
    }

    public bool IsPNReward()
    {
        if (!MonoSingleton<StorageController>.HasInstance)
        {
            return false;
        }
        var token = MonoSingleton<StorageController>.Instance.Progress.GetNextRewardToken();
        return !string.IsNullOrEmpty(token);
    }

    /// <summary>
    /// Checks run in order. No stored token returns TokenIsEmpty; no reward lists yet returns
    /// ConnectionError and keeps the token; a token with no list and no "default" entry is dropped
    /// with RewardNotFound. Otherwise the token is removed before its rewards are granted and
    /// tracked.
    /// </summary>
    public PNGetRewardResult TryReceiveReward(out RewardsList rl)
    {
        rl = null;
        var rewardToken = MonoSingleton<StorageController>.Instance.Progress.GetNextRewardToken();
        if (string.IsNullOrEmpty(rewardToken))
        {
            return PNGetRewardResult.TokenIsEmpty;
        }
        if (_rewardLists == null)
        {
            return PNGetRewardResult.ConnectionError;
        }

        rl = GetRewardListByToken(rewardToken);
        if (rl == null)
        {
            MonoSingleton<StorageController>.Instance.Progress.RemoveRewardToken(rewardToken);
            RaisePnRewardUpdated();
            return PNGetRewardResult.RewardNotFound;
        }
        
        MonoSingleton<StorageController>.Instance.Progress.RemoveRewardToken(rewardToken);

        rl.ReceiveAllRewards(RewardSourceType.Default);
        rl.TrackProductMovement(new ProductMovementSource()
        {
            action = ProductAction.Rewarded,
            triggerId = rewardToken,
            triggerSourceId = "push",
        });
        RaisePnRewardUpdated();
        return PNGetRewardResult.Success;
    }

    /// <summary>
    /// Unknown tokens fall back to the "default" list, and the result is null when neither key
    /// exists.
    /// </summary>
    private RewardsList GetRewardListByToken(string token)
    {
        if (_rewardLists.ContainsKey(token))
        {
            return _rewardLists[token];
        }
        return _rewardLists.ContainsKey("default") ? _rewardLists["default"] : null;
    }
    
    #endregion
    
    #region Reward token api

    private void RaisePnRewardUpdated()
    {
        UIMainController.Instance.NotifyActiveWindows(_pnRewardUpdated);
    }
    
    #endregion
    
    #region Reward list api

    public void UpdateRewardsList()
    {

        GameServer.Instance.GetPNRewards(OnRewardDataReceived);

    }

    private void OnRewardDataReceived(IEnumerable<PNRewardDTO> data)
    {
        if (data == null)
        {
            return;
        }
        // ToDictionary throws if two entries share a key.
        _rewardLists = data.ToDictionary(x => x.key, x => new RewardsList(x.rewards));
        // The rewards of the pushes' tokens are paid, each token once.
        RewardsList rewards;
        // ConnectionError cannot happen here, since _rewardLists was just assigned; every other
        // non-empty result removes the token it took.
        while (TryReceiveReward(out rewards) != PNGetRewardResult.TokenIsEmpty)
        {
        }
    }
    
    #endregion
}
