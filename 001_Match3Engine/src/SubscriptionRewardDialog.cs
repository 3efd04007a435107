/*
 * Dialog that shows a subscription event's reward parts and plays their fly-out animations when
 * either button is pressed. OnOpen creates one UI reward per part: the coins part goes under its
 * own root and the others into the layout, and each animation handler is collected.
 * PlayRewardAnimation runs once per opening. It opens a support dialog for the coin total, plays
 * the collected animations one after another, and closes both dialogs when the sequence ends.
 * Non-coin parts are granted as their animation completes; the coins part is granted on the button
 * press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core.GameSubscription;
using RSG;

public class SubscriptionRewardDialog : BaseDialogEventDialog<SubscriptionEvent>
{
    [Header("Rewards")]
    [SerializeField] private RectTransform _rewardsLayout;
    [SerializeField] private RectTransform _coinsRewardRoot;

    [Header("Prefab Getter")]
    [SerializeField] private AssetBundleScriptableObject _prefabGetterSO;
    
    /// <summary>
    /// Animation handlers in part order. PlayRewardAnimation plays them one after another.
    /// </summary>
    private List<BaseRewardSourceAnimation> _rewardAnimations = new List<BaseRewardSourceAnimation>();
    /// <summary>
    /// Set on the first button press and cleared on each open, so later presses do nothing until
    /// the dialog is opened again.
    /// </summary>
    private bool _rewardTaken;
    private RewardsAnimSupportDialog _animSupportDialog;
    private UiReward _coinsReward;

    /// <summary>
    /// Holds the coins grant. It is set only when the coins reward prefab has an animation handler;
    /// otherwise it stays null and nothing runs.
    /// </summary>
    private Action _onButtonClick;

    public SubscriptionsRewardPrefabGetter PrefabGetter
    {
        get
        {
            // Resolved lazily from the asset bundle and cached. If the cast fails, the result is
            // null and the next access tries again.
            if (_prefabGetter == null)
            {
                _prefabGetter = _prefabGetterSO.GetSource() as SubscriptionsRewardPrefabGetter;
            }
            return _prefabGetter;
        }
    }

    private SubscriptionsRewardPrefabGetter _prefabGetter;

    protected override void OnOpen(object[] param)
    {
        base.OnOpen(param);

        InstantiateRewards();
        // Cleared on every open so the reward can be taken again after reopening.
        _rewardTaken = false;
    }

    private void InstantiateRewards()
    {
        foreach (EventPart part in _specialEvent.GetParts<EventPart>(x => x is ISubscriptionsRewardPart))
        {
            ISubscriptionsRewardPart rewardPart = part as ISubscriptionsRewardPart;
            var rewardsPart = part as SubscriptionsRewardPart;
            
            // The implicit bool check is false when the part is not a SubscriptionsRewardPart, so
            // such parts go to the general branch even if they give coins.
            if (rewardsPart && rewardsPart.GetRewardType() == RewardType.Coins)
            {
                var dataPart = part as ISubscriptionsRewardPart;
                
                _coinsReward = Instantiate(PrefabGetter.GetUiPrefab(dataPart.GetRewardPartType()), _coinsRewardRoot)
                    .GetComponent<UiReward>();
                _coinsReward.SetReward(dataPart.GetCount());

                var animHandler = _coinsReward.GetComponent<BaseRewardSourceAnimation>();
                if (animHandler != null)
                {
                    animHandler.Init(rewardPart.GetCount(), onAnimStart: () =>
                    {
                        // Hides the static reward icon as soon as its flying copy starts.
                        _coinsReward.gameObject.SetActive(false);
                    });
                    
                    _rewardAnimations.Add(animHandler);

                    // The coins grant runs on the button press, not after the animation. A later
                    // coins part would replace both _coinsReward and this action.
                    _onButtonClick = () => ReceiveReward(rewardPart, _openParams.auto);
                }

                AssetReferenceUtils.LoadAssets(_coinsReward.gameObject);
            }
            else
            {
                var reward = Instantiate(PrefabGetter.GetUiPrefab(rewardPart.GetRewardPartType())
                        , _rewardsLayout)
                    .GetComponent<UiReward>();
                reward.SetReward(rewardPart.GetCount());
                
                var animHandler = reward.GetComponent<BaseRewardSourceAnimation>();

                if (animHandler != null)
                {
                    animHandler.Init(rewardPart.GetCount(), onAnimStart: () =>
                    {
                        reward.gameObject.SetActive(false);
                    },
                    onAnimComplete: () =>
                    {
                        // Non-coin rewards are granted only after their animation finishes. With
                        // auto false, ReceiveReward grants only parts marked as every-day rewards.
                        ReceiveReward(rewardPart, _openParams.auto);
                    });
                    
                    _rewardAnimations.Add(animHandler);
                }

                AssetReferenceUtils.LoadAssets(reward.gameObject);
            }
        }
    }

    public void PlayRewardAnimation()
    {
        if (_rewardTaken)
        {
            return;
        }
        
        _rewardTaken = true;
        // Grants the coins part before any animation starts.
        _onButtonClick?.Invoke();

        // When there is no coins reward, the support dialog gets a total of 0 coins.
        SetupAnimSupportDialog(_coinsReward != null ? _coinsReward.GetCount() : 0);
        
        var animations = new List<Func<IPromise>>();
        _rewardAnimations.ForEach(x => animations.Add(PlayAnimation(x)));
        // Each animation starts only after the previous promise resolves, and Close runs once the
        // last one has resolved.
        Promise.Sequence(animations).Done(Close);
    }

    /// <summary>
    /// Wraps the call in a factory so Promise.Sequence can delay starting each animation until its
    /// turn.
    /// </summary>
    private Func<IPromise> PlayAnimation(BaseRewardSourceAnimation promise)
    {
        return () => promise.PlayAnimation();
    }
    
    public override void OnAcceptButtonClick()
    {
        PlayRewardAnimation();
        
    }
    public override void OnDeclineButtonClick()
    {
        // Declining also plays the animations and grants the rewards, the same as accepting.
        PlayRewardAnimation();
    }

    private void SetupAnimSupportDialog(int totalCoins)
    {
        var coinsReward = BaseReward.CreateRewardByType(RewardType.Coins, totalCoins);
        
        List<BaseReward> rewards = new List<BaseReward>();
        rewards.Add(coinsReward);
        
        RewardsList rewardList = new RewardsList(rewards);
        
        var rewardsAnimSupportParams = new RewardsAnimSupportParams
        {
            rewardsList = rewardList, 
            addRewardTypes = new RewardType[] { RewardType.LivesRefill }
        };

        // The support dialog receives the coin total plus LivesRefill as an extra reward type. It
        // is looked up by name right after opening so that Close can shut it too.
        ManagerLocator.Get<IDialogManager>().Open<RewardsAnimSupportDialog>("RewardsAnimSupportDialog", null,
            rewardsAnimSupportParams);

        _animSupportDialog = ManagerLocator.Get<IDialogManager>()
            .GetDialogByName<RewardsAnimSupportDialog>("RewardsAnimSupportDialog");
    }
    
    private void ReceiveReward(ISubscriptionsRewardPart rewardPart, bool all = false)
    {
        // all comes from the open parameters' auto flag. When true, every part is granted;
        // otherwise only every-day parts are.
        if (all || rewardPart.IsEveryDayReward())
        {
            rewardPart.ReceiveReward();
        }
    }
    
    public override void Close()
    {
        // Closes the support dialog opened during the animation before this dialog closes.
        if (_animSupportDialog != null)
        {
            _animSupportDialog.Close();
        }
        
        base.Close();
    }
}
