/*
 * Shows the player's social friends and a progress bar of friend-count milestones that grant a
 * Frendies reward. Opening loads the friend list. FacebookFriendsReady then fills the list, pads
 * it with placeholder entries and calls FrendiesSet, which computes the bar fill, unlocks
 * milestones and collects any not yet rewarded. PlayFrendiesAnim grants and animates the collected
 * reward, either at once if the window is already open or from OnWindowStateChanged when it
 * becomes open. The stored CurrentFriendsRewardCount marks the highest milestone already paid, so
 * each milestone pays once.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class UIFrendiesPopUp : UIBaseWindow
{
    [SerializeField]
    private float progressBarSpeed = 3f;
    [SerializeField]
    private UIFrendiesSet[] frendiesSets;

    public GameObject noFriendsLabel;
    public GameObject loadingLabel;
    public GameObject titleLabel;
    public UIFrendiesContainer frendiesContainer;
    public Image progressFillImg;
    public TextMeshProUGUI friendsCountT;
    public GameObject friendsCountLabel;
    public GameObject fakeTemplate;
    public GameObject fakePlusTemplate;
    
    /// <summary>
    /// Counts no-permission callbacks so the no-friends state is shown once per opening.
    /// </summary>
    private int _permissionRequestsCounter;
    /// <summary>
    /// Highest milestone collected by the current FrendiesSet pass; null when nothing is waiting to
    /// be granted.
    /// </summary>
    private UIFrendiesSet _curRewardSet;
    private float _finalFillAmount;
    private int _totalReward;
    private bool _closeFue = true;

    /// <summary>
    /// Copies friend thresholds and rewards from the settings asset into the sets by index. Sets
    /// beyond the settings list keep their inspector values.
    /// </summary>
    protected override void CreateWindow()
    {
        base.CreateWindow();
        var frendiesSetting = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<FrendiesSettings>("settings", "FrendiesSettings");
        for (int i = 0; i < frendiesSets.Length; i++)
        {
            if (i < frendiesSetting.frendiesRewards.Count)
            {
                frendiesSets[i].FriendsCount = frendiesSetting.frendiesRewards[i].friendCount;
                frendiesSets[i].FrendiesReward = frendiesSetting.frendiesRewards[i].frendiesReward;
            }
        }
    }
    public override void OpenWindow()
    {
        base.OpenWindow();
        noFriendsLabel.SetActive(false);
        titleLabel.SetActive(false);
        loadingLabel.SetActive(true);
        _permissionRequestsCounter = 0;
        _totalReward = 0;
        if (MonoSingleton<SocialController>.HasInstance
         && MonoSingleton<SocialController>.Instance.FriendsPlatform != null)
        {
            var list = MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFriends();
            // Without cached friends, loading is asynchronous and FacebookFriendsReady runs as its
            // callback.
            if (list == null || list.Count == 0)
            {
                MonoSingleton<SocialController>.Instance.FriendsPlatform.LoadFriends(FacebookFriendsReady);
            }
            else
            {
                FacebookFriendsReady(MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFriends());
            }

            var gameFUE = MonoSingleton<GameController>.Instance.FUE;
            gameFUE.TryShowFUEConditionsByName("dc_frendies_part2", true);
        }
        else
        {
            // Without a social controller or friends platform there is nothing to show, so the
            // window closes at once.
            CloseWindow();
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        var gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        gameUI.RewardAnimation.KillRewardAnimation();
        gameUI.ShowBottomElements();
        // False only during InviteFriends, which keeps the tutorial window open while switching to
        // the invite flow.
        if (_closeFue)
        {
            var gameFue = UIMainController.Instance.GetWindow<UIGameFUEWindow>("GameFUE");
            gameFue.CloseWindow();
        }

        frendiesContainer.ClearAllItems();
    }

    public void FacebookFriendsReady(List<FacebookSocialPlatform.FBFriend> list)
    {
        // An empty list triggers a permission check. Without permission, only the first callback
        // shows the no-friends state. With permission, the list and the count label are cleared
        // before that state is shown.
        if (list == null || list.Count == 0)
        {
            MonoSingleton<SocialController>.Instance.FriendsPlatform.CheckPermissions((canUseFriends) =>
            {
                if (!canUseFriends)
                {
                    if (_permissionRequestsCounter > 0)
                    {
                        return;
                    }
                    else
                    {
                        _permissionRequestsCounter++;
                        NoFriendsAction();
                    }
                }
                else
                {
                    frendiesContainer.ClearAllItems();
                    friendsCountLabel.gameObject.SetActive(false);
                    NoFriendsAction();
                }
            });
            return;
        }

        friendsCountLabel.gameObject.SetActive(true);
        loadingLabel.SetActive(false);
        titleLabel.SetActive(true);
        frendiesContainer.UpdateContainer(MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFriends());
        SpamFakeUIFrendies(MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFriends().Count);
        FrendiesSet();
    }

    private void NoFriendsAction()
    {
        loadingLabel.SetActive(false);
        noFriendsLabel.SetActive(true);
    }
    
    public void InviteFriends()
    {
        var gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        gameUI.OnInviteFriendsButtonClick();
        _closeFue = false;
        CloseWindow();
        _closeFue = true;
    }

    private void FrendiesSet()
    {
        var count = 0;
        // Production counts real friends; other environments use the star count instead.
        if(ResourceManager.GetGeneralSettings().environment == GeneralSettings.Environment.Production)
        {
            count = MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFriends().Count;
        }
        else
        {
            count = MonoSingleton<GameController>.Instance.GetStars();
        }

        friendsCountT.text = count.ToString();

        if (count > 0)
        {
            _finalFillAmount = 0f;

            // Counts fully reached milestones. Once a milestone is not reached, the index stops
            // advancing and later sets are skipped.
            int oldfriendSetIndex = 0;
            for (int i = 0; i < frendiesSets.Length; i++)
            {
                if (oldfriendSetIndex >= i)
                {
                    var predFriend = i <= 0 ? 0 : frendiesSets[i - 1].FriendsCount;
                    if (count >= frendiesSets[i].FriendsCount || count == 0)
                    {
                        oldfriendSetIndex++;
                        // Each reached milestone adds one sixth of the bar, and a partly reached
                        // one adds its share of that sixth. With thresholds 5, 10, 20 and 12
                        // friends: 1/6 + 1/6 + ((12-10)/(20-10))/6 = 2.2/6, about 0.37.
                        _finalFillAmount += 1f / 6f;
                    }
                    else
                    {
                        var curParent = (float) (count - predFriend);
                        var twParent = (float) (frendiesSets[i].FriendsCount - predFriend);
                        var parent = curParent / twParent;
                        _finalFillAmount += parent / 6;
                    }
                }
            }

            for (int i = 0; i < frendiesSets.Length; i++)
            {
                // Sets before the first unreached milestone are unlocked.
                frendiesSets[i].Unlock(oldfriendSetIndex <= i ? false : true);
                var prevRewardFriendsCount = MonoSingleton<StorageController>.Instance.Progress.CurrentFriendsRewardCount;
                // Pays every milestone above the last paid threshold and at or below the current
                // count. Several can add to one total, and the last of them becomes _curRewardSet.
                if (prevRewardFriendsCount < frendiesSets[i].FriendsCount && frendiesSets[i].FriendsCount <= count)
                {
                    GetFrendiesReward(frendiesSets[i]);
                }
            }
        }

        if (_curRewardSet != null)
        {
            // The bar's duration scales with the fill, so a fuller bar animates longer at the same
            // speed setting.
            progressFillImg.DOFillAmount(_finalFillAmount, progressBarSpeed * _finalFillAmount);
            if (CurrentState == WindowState.Opened)
            {
               PlayFrendiesAnim();
            }
        }
        else
        {
            // With no pending reward, the bar is set without animation.
            progressFillImg.fillAmount = _finalFillAmount;
        }
    }

    private void GetFrendiesReward(UIFrendiesSet set)
    {
        _totalReward += set.FrendiesReward;
        _curRewardSet = set;
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.FrendiesForFriendsReceived(set.FriendsCount, set.FrendiesReward);
        }
    }

    private void PlayFrendiesAnim()
    {
        if (_curRewardSet != null)
        {
            // Grants the summed reward of all collected milestones as one Frendies reward and
            // stores the highest threshold as paid.
            var reward = BaseReward.CreateRewardByType(RewardType.Frendies, _totalReward);
            reward.ReceiveReward();
            MonoSingleton<StorageController>.Instance.Progress.CurrentFriendsRewardCount = _curRewardSet.FriendsCount;

            if (MonoSingleton<AnalyticsController>.HasInstance)
            {
                var srcId = string.Format("friendies_{0}", _curRewardSet.FriendsCount);
                MonoSingleton<AnalyticsController>.Instance.TrackReward(reward, srcId, "location");
            }

            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").RewardAnimation.PlayRewardAnimation(
                reward,_curRewardSet.FrendiesRect());
            // Cleared so that a later state change does not grant the reward again.
            _curRewardSet = null;
        }
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();
        if (CurrentState == WindowState.Opened)
        {
            PlayFrendiesAnim();
        }
    }

    private void SpamFakeUIFrendies(int spamedItemsCount)
    {
        var plusButton = Instantiate(fakePlusTemplate);
        plusButton.transform.SetParent(frendiesContainer.elementsRoot, false);
        plusButton.GetComponent<Button>().onClick.AddListener(InviteFriends);

        // Counts the plus button. With 5 friends, 24 placeholders follow, giving 30 entries
        // counting the friends and the plus button; 29 or more friends add none.
        spamedItemsCount++;
        if (spamedItemsCount < 30)
        {
            for (int i = 0; i < 30 - spamedItemsCount; i++)
            {
                var fakeFriend = Instantiate(fakeTemplate);
                fakeFriend.transform.SetParent(frendiesContainer.elementsRoot, false);
            }
        }
    }
}
