/*
 * Special event that drives a one-reel slot machine dialog and keeps its progress.
 * PrepareReelMachine opens or reuses the dialog, adjusts booster weights for low-level players and
 * starts the reel. Each received reward goes by type to the chest-key, coin-pool or jackpot
 * handler, and each handler updates the OneReelShowSaveItem in the special-event saves and saves
 * at once. One analytics event follows every reward. The jackpot pays out the stored coin pool and
 * then resets it.
 */
using Assets.Scripts.Core;

using UnityEngine;


[CreateAssetMenu(menuName = "SpecialEvent/OneReelShowEventItem")]
public class OneReelShowEventItem : SpecialEventItem
{
    public const int CHEST_NEED_KEYS = 3;
    /// <summary>
    /// Index of the weighted pack, inside the percentage pack, whose booster weights PrepareRewards
    /// changes.
    /// </summary>
    [SerializeField] int _boostersRewardPackIndex = 1;
    [SerializeField] string _jackpotSourceId;
    /// <summary>
    /// Players below this level get changed booster weights. A value of 0 or less turns the change
    /// off.
    /// </summary>
    [SerializeField] int _boosterChanceChangeLevel = 0;
    /// <summary>
    /// Remembers that the weights were changed, so they are restored once the player reaches the
    /// threshold level.
    /// </summary>
    private bool _isRewardsChanceChanged;

    public void PrepareReelMachine()
    {
        OneReelShowDialog oneReelShowDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<OneReelShowDialog>("OneReelCompletePart");
        // If the dialog isn't open, it is opened with this event as its parameter and looked up
        // again. If it still can't be found, the task part is marked finished and no reel is
        // started.
        if (oneReelShowDialog == null)
        {
            ManagerLocator.Get<IDialogManager>().Open<OneReelShowDialog>("OneReelCompletePart", param: new object[] { this });
            oneReelShowDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<OneReelShowDialog>("OneReelCompletePart");
        }

        if (oneReelShowDialog!=null)
        {
            PrepareRewards();

            oneReelShowDialog.ShowReelMachine();
        }
        else
        {
            GetPart<OneReelShowTaskLogic>().isFinished = true;
        }
    }

    private void PrepareRewards() 
    {
        int currentLevel = GameManager.Match3Module.CurrentMatch3Getter.GetMatch3Level();
        // Example: with threshold 20, level 12 sets the broom weight to 10 and the ice-cream box
        // weight to 0. At level 20 or later, the next call restores both to 5 once.
        if (_boosterChanceChangeLevel > 0 && currentLevel < _boosterChanceChangeLevel)
        {
            _isRewardsChanceChanged = true;
            PercentageRewardPack percentageRewardPack = GetRewardPart<PercentageRewardPack>().GetPack<PercentageRewardPack>();
            WeightedRewardPack boostersWeightedReward = percentageRewardPack.GetPack(_boostersRewardPackIndex);
            if (boostersWeightedReward != null)
            {
                ChangeRewardWeight(boostersWeightedReward.Rewars, RewardType.BoosterBroom, 10);
                ChangeRewardWeight(boostersWeightedReward.Rewars, RewardType.BoosterIcecreamBox, 0);
            }
        }
        else if (_isRewardsChanceChanged) 
        {
            _isRewardsChanceChanged = false;
            PercentageRewardPack percentageRewardPack = GetRewardPart<PercentageRewardPack>().GetPack<PercentageRewardPack>();
            WeightedRewardPack boostersWeightedReward = percentageRewardPack.GetPack(_boostersRewardPackIndex);
            if (boostersWeightedReward != null)
            {
                ChangeRewardWeight(boostersWeightedReward.Rewars, RewardType.BoosterBroom, 5);
                ChangeRewardWeight(boostersWeightedReward.Rewars, RewardType.BoosterIcecreamBox, 5);
            }
        }
    }

    /// <summary>
    /// Sets the weight of every weighted entry whose reward list holds at least one reward of
    /// rewType. The write repeats for each match, but the result is the same.
    /// </summary>
    public void ChangeRewardWeight(WeightedRewardsData[] rewardsData, RewardType rewType, int weight)
    {
        for (int i = 0; i < rewardsData.Length; i++)
        {
            var rewData = rewardsData[i].rewardsData;
            for (int j = 0; j < rewData.Count; j++)
            {
                if (rewData[j].type == rewType)
                {
                    rewardsData[i].weight = weight;
                }
            }
        }
    }
        
    public void OnRewardRecieved(BaseReward rew)
    {
        switch (rew.GetRewardType())
        {
            case RewardType.ChestKey:
                ProcessChestKeyReward();
                break;
            case RewardType.Coins:
                ProcessCoinsReward(rew.GetAmount());
                break;
            case RewardType.Jackpot:
                ProcessJackpotReward();
                break;
            default:
                break;
        }

        var dto = new AnalyticsDto.OneReelShowDto();
        dto.timeToEnd = !IsTimedEvent() ? -1 : Mathf.Max(GetSecondsLeft(), 0);
        dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
        dto.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
        dto.reward = rew.GetFullAnalyticsName();

        MonoSingleton<AnalyticsController>.Instance.TrackCustom(dto);
    }

    public OneReelShowSaveItem GetSaveItem()
    {
        var jmSave = MonoSingleton<StorageController>.Instance.SavesData.SpecialEvents;
        var so = jmSave.GetOrCreateById(this.id);
        // A fresh save item is created when none exists or when the slot holds another save type,
        // and it replaces that other data.
        if (so.universalSave == null || !(so.universalSave is OneReelShowSaveItem))
        {
            so.universalSave = new OneReelShowSaveItem();
        }
        return so.universalSave as OneReelShowSaveItem;
    }

    public void ProcessChestKeyReward()
    {
        var save = GetSaveItem();
        save.chestKeyCount++;
        MonoSingleton<StorageController>.Instance.SaveAll();
    }

    public void OnChestWin()
    {
        var save = GetSaveItem();
        var rews = GetChestRewards();
        // Advances the win counter, capped at the last chest reward index. With 3 rewards the
        // count goes 1, 2, 2, and the keys reset to 0.
        save.chestWinCount = Mathf.Clamp(save.chestWinCount += 1, 0, rews.Count - 1);
        save.chestKeyCount = 0;
        MonoSingleton<StorageController>.Instance.SaveAll();
    }

    public void ProcessCoinsReward(int rewCount)
    {
        var save = GetSaveItem();
        // Coin rewards add to the stored jackpot pool.
        save.jackpotCoinsCount += rewCount;
        MonoSingleton<StorageController>.Instance.SaveAll();
    }

    public void ProcessJackpotReward()
    {
        var save = GetSaveItem();
        CoinsReward coinsRew = new CoinsReward(save.jackpotCoinsCount);
        coinsRew.ReceiveReward(new RecieveRewardData());
        coinsRew.TrackProductMovement(new ProductMovementSource()
        {
            action = ProductAction.Rewarded,
            triggerId = _jackpotSourceId,
            triggerSourceId = "events"
        });
        OneReelShowDialog oneReelShowDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<OneReelShowDialog>("OneReelCompletePart");
        oneReelShowDialog.OnJackpotWin(coinsRew);

        // After the payout the pool restarts at 100 coins.
        save.jackpotCoinsCount = 100;
        MonoSingleton<StorageController>.Instance.SaveAll();
    }

    /// <summary>
    /// Picks the RewardEventPart through its GetPack&lt;T&gt;() lookup, and callers then query that
    /// part for the pack itself.
    /// </summary>
    public RewardEventPart GetRewardPart<T>() where T : BaseRewardPack
    {
        return GetPart<RewardEventPart>(x => x.GetPack<T>());
    }

    public System.Collections.Generic.List<BaseReward> GetChestRewards()
    {
        return GetRewardPart<SimpleRewardPack>().GetRewardsList().Rewards;
    }
}
