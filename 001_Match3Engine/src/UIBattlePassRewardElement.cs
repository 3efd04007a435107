/*
 * One reward cell in the battle pass lists. Init stores the pass part, reward data, product pack
 * and claim callback. UpdateElement then derives the cell's state from the pass score, the claimed
 * rewards and whether the pass is bought, and switches between the locked, claimable, received and
 * not-ready object groups. A claim click asks the pass part to grant the reward, refreshes the
 * cell and reports the claim.
 */
using System;
using Assets.Scripts.Core;
using Products;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SpecialEvents.BattlePass;

public class UIBattlePassRewardElement : MonoBehaviour
{
    public UIBaseProduct artContainer;
    public Button button;

    public GameObject[] getObjects;
    public GameObject[] receivedObjects;
    public GameObject[] notReadyObjects;
    public GameObject[] lockedObjects;

    [Header("Description")]
    public LocalizationGetter localizationGetter;
    public GameObject descriptionObject;
    public TMP_Text descriptionText;

    public UnityEvent onReady;

    public SpecialEvents.BattlePass.BattlePassPart.BattlePassRewardData RewardData => rewardData;

    protected SpecialEvents.BattlePass.BattlePassPart.BattlePassRewardData rewardData;
    protected SpecialEvents.BattlePass.BattlePassPart battlePassPart;

    protected ProductRewardPack pack;

    protected Action<int> onReceive;

    protected bool notReadyBefore = false;

    public void Init(SpecialEvents.BattlePass.BattlePassPart eventPart, Action<int> onReceive, SpecialEvents.BattlePass.BattlePassPart.BattlePassRewardData rewardData, ProductRewardPack pack)
    {
        this.battlePassPart = eventPart;
        this.rewardData = rewardData;
        this.pack = pack;
        this.onReceive = onReceive;
        InitRewardsUI();
    }

    protected virtual void InitRewardsUI()
    {
        foreach (BaseReward reward in pack.GetRewards())
        {
            // Each reward overwrites Origin, so the last reward in the pack is the one displayed.
            artContainer.Origin = reward;
        }
    }

    public virtual void UpdateElement()
    {
        if (gameObject != null)
        {
            var canBeReceived = battlePassPart.Score >= rewardData.goal;
            var received = battlePassPart.IsRewardReceived(rewardData.rewardIndex);
            
            var paidStatus = !rewardData.paid || battlePassPart.IsPurchased;

            if (lockedObjects != null)
            {
                SetActive(lockedObjects, !paidStatus);
            }

            // A cell is claimable only when its goal is reached, it is not yet received, and it is
            // free or the pass is bought; the button follows the same rule.
            SetActive(getObjects, !canBeReceived || received ? false : paidStatus);
            SetActive(receivedObjects, canBeReceived ? received : false);
            SetActive(notReadyObjects, !canBeReceived);
            
            // True when the reward is claimable or already received.
            UpdateDescription(canBeReceived && !received && paidStatus != false || (canBeReceived ? received : false));

            button.interactable = !canBeReceived || received ? false : paidStatus;

            // onReady fires only on a switch from not reached to reached between two updates; the
            // first update never fires it because the flag starts false.
            if (notReadyBefore)
            {
                if (canBeReceived)
                {
                    onReady.Invoke();
                }
            }

            notReadyBefore = !canBeReceived;
        }
    }

    protected void UpdateDescription(bool status)
    {
        if (descriptionObject != null)
        {
            descriptionObject.SetActive(false);

            // Only packs whose first reward is a shop item type show a description, and only while
            // the cell is neither claimable nor received.
            if (pack.rewardsData[0].Source.GetRewardType() == RewardType.ShopItem || pack.rewardsData[0].Source.GetRewardType() == RewardType.MultiShopReward)
            {
                descriptionObject.SetActive(!status);
                if (localizationGetter != null && descriptionText != null)
                {
                    descriptionText.text = localizationGetter.GetText(rewardData.rewardIndex.ToString());
                }
            }
        }
    }

    public virtual void OnReceivRewardClick()
    {
        battlePassPart.ReciveReward(rewardData, UpdateElement, true);
        
        // The callback receives the reward index plus one.
        onReceive.InvokeNullable(rewardData.rewardIndex + 1);
    }

    protected void SetActive(GameObject[] gameObjects, bool value)
    {
        foreach (var gameObject in gameObjects)
        {
            gameObject.SetActive(value);
        }
    }

    protected void SetActive(GameObject gameObject, bool value)
    {
        gameObject.SetActive(value);
    }
}
