/*
 * Mail popup that lays out one item per mail reward, with a plus sign between neighbours, and
 * rebuilds everything on each SetMail. It loads prefabs from the base_ui bundle by each reward's
 * UI prefab name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMultiRewardPopup : UIBaseMailPopup
{
    public UIAdvancedLayoutGroup layourGroup;

    private List<UIRewardItem> _rewardItems = new List<UIRewardItem>();
    private List<GameObject> _plusItems = new List<GameObject>();

    protected override void SetMail(Mail mail)
    {
        base.SetMail(mail);

        // Items and plus signs from a previous mail are destroyed first, so the layout never mixes
        // two mails' rewards.
        foreach (var rewardItem in _rewardItems)
        {
            Destroy(rewardItem.gameObject);
        }
        _rewardItems.Clear();

        foreach (var plusSign in _plusItems)
        {
            Destroy(plusSign);
        }
        _plusItems.Clear();

        int index = 0;
        // Stays null unless a coins mail reward is present; with several, the last one wins.
        startPointOfCoinAnim = null;

        foreach (var reward in mail.Rewards)
        {
            // No plus sign goes before the first item, so three rewards give item, plus, item,
            // plus, item.
            if (index != 0)
            {
                var plus = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", string.Format("Assets/Prefabs/Dialogs/RewardPrefabs/{0}.prefab", "DayCompletePlus"), true);
                var pGO = Instantiate(plus);
                pGO.transform.SetParent(layourGroup.transform, false);
                _plusItems.Add(pGO);
            }

            var prefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", string.Format("Assets/Prefabs/Dialogs/RewardPrefabs/{0}.prefab", reward.GetUIPrefabName()), true);
            UIRewardItem item = Instantiate(prefab).GetComponent<UIRewardItem>();
            item.SetReward(reward);
            item.transform.SetParent(layourGroup.transform, false);

            if (reward is CoinsMailReward)
            {
                startPointOfCoinAnim = item.GetComponent<RectTransform>();
            }

            _rewardItems.Add(item);

            index++;
        }
        // The layout is rebuilt once, after all children are added.
        layourGroup.RebuildLayout();
    }
}
