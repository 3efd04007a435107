/*
 * Shows one garden reward popup and, on Continue, plays a coin animation for that reward's amount
 * before closing. SetData builds a name-to-object lookup from the serialized _rewards children the
 * first time it runs. It hides all of them and turns on the one whose name matches the reward's UI
 * prefab name. OnContinueButtonClick starts the fly animation from that item's icon and passes
 * CloseWindow as the completion callback. Closing then reports Accepted to any popup callback,
 * stops the animation and pushes the current coin balance to active windows.
 */
using System.Collections.Generic;
using GameManager;
using UnityEngine;

public class UIGardenRewardWindow : UIPopupWindow
{
    [SerializeField]
    private GameObject[] _rewards;

    private BaseReward _currentReward;
    private UIRewardItem _rewardItem;
    /// <summary>
    /// Keyed by GameObject name; when two objects share a name, only the first is kept, because
    /// Init skips keys already present.
    /// </summary>
    private readonly Dictionary<string, GameObject> _rewardsDict = new Dictionary<string, GameObject>();

    private void Init()
    {
        for (int i = 0; i < _rewards.Length; i++)
        {
            if (!_rewardsDict.ContainsKey(_rewards[i].name))
            {
                _rewardsDict.Add(_rewards[i].name, _rewards[i]);
            }
        }
    }

    public void SetData(BaseReward reward)
    {
        _currentReward = reward;

        // An empty dictionary means Init has not run yet; if _rewards is empty, Init runs again on
        // every call.
        if (_rewardsDict.Count == 0)
        {
            Init();
        }
        foreach (KeyValuePair<string, GameObject> pair in _rewardsDict)
        {
            pair.Value.SetActive(false);
        }

        // If no child matches, every reward object stays hidden and _rewardItem keeps its previous
        // value.
        if (_rewardsDict.ContainsKey(reward.GetUIPrefabName()))
        {
            _rewardItem = _rewardsDict[reward.GetUIPrefabName()].GetComponent<UIRewardItem>();
            _rewardItem.SetReward(reward, false);

            _rewardsDict[reward.GetUIPrefabName()].SetActive(true);
        }
    }

    public void OnContinueButtonClick()
    {
        if (_currentReward != null)
        {
            if (_rewardItem == null)
            {
                _currentReward = null;
                CloseWindow();
                return;
            }
            // The reward is re-created as a Coins reward with the same amount, so the animation
            // always shows coins whatever the original type.
            var mul = BaseReward.CreateRewardByType(RewardType.Coins, _currentReward.GetAmount(), null, null);
            MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(mul, _rewardItem.iconRect, null, CloseWindow);
            // Cleared so a second tap while the animation runs does nothing.
            _currentReward = null;
        }
    }

    public override void CloseWindow()
    {
        if (_callback != null)
        {
            _callback(new PopupCallbackParameters { CallbackType = PopupCallbackType.Accepted });
            // Nulled after the call so the callback fires at most once per open.
            _callback = null;
        }

        base.CloseWindow();

        MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();

        UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs
        {
            eventType = UIEventType.CoinsUpdated,
            NewValue = Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins)
        });
    }
}
