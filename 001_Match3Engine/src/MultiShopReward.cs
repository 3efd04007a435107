/*
 * Reward that wraps a multi-item shop source. ReceiveReward unlocks every listed shop lot silently
 * and reports analytics. DoPostAction then presents each item: items outside the location open the
 * wardrobe, and location items run the completion unlock with the cutscene callback. The sprite
 * and the UI prefab details come from the source.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MultiShopReward : BaseReward
{
    public string ShopItemId { get; private set; }

    private Products.MultiShopItemSource shopItemSource;

    /// <summary>
    /// Passed to UnlockLotComplete for location items in DoPostAction; defaults to a no-op.
    /// </summary>
    public Action onReceivingCutsceneComplete = () => { };

    /// <summary>
    /// Stores only the lot id; no source is attached.
    /// </summary>
    public MultiShopReward(string lotId) : base(0, RewardType.MultiShopReward)
    {
        ShopItemId = lotId;
    }

    public MultiShopReward(Products.MultiShopItemSource shopItemSource) : base(0, RewardType.MultiShopReward)
    {
        this.shopItemSource = shopItemSource;
        ShopItemId = shopItemSource.Id;
    }

    public Sprite GetUISprite()
    {
        return shopItemSource.GetSprite();
    }

    public override void ReceiveReward(RecieveRewardData recieveData = default)
    {
        var shopItemDatas = shopItemSource.GetShopElementData();

        for (int i = 0; i < shopItemDatas.Count; i++)
        {
            MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(shopItemDatas[i].id);
            var el = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopItemDatas[i].id);

            if(el != null)
            {
                // Analytics is skipped when no controller instance exists; the lot stays unlocked
                // either way.
                if(MonoSingleton<AnalyticsController>.HasInstance)
                {
                    // A missing sourceTypeId in the receive data is reported as "none".
                    var sourceParameters = new SourceParameters()
                    {
                        sourceId = "reward",
                        sourceTypeId = recieveData.sourceTypeId ?? "none"
                    };

                    MonoSingleton<AnalyticsController>.Instance.TrackCustomizeLocation(el, sourceParameters, 0);
                }
            }
        }
    }

    public override void DoPostAction()
    {
        var shopItemDatas = shopItemSource.GetShopElementData();

        for (int i = 0; i < shopItemDatas.Count; i++)
        {
            var sceneName = GameManager.SceneModule.CurrentScene;
            var shopElement = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopItemDatas[i].id);

            // Items not placed in the location are unlocked on the element and shown in the
            // wardrobe at their category; location items go through the lot completion flow
            // instead.
            if (!GameManager.SceneModule.IsLocationItem(shopElement.Data.LocationOptions))
            {
                shopElement.UnlockElementSilent();
                var uiDialog = MonoSingleton<UIMainController>.Instance.MainUIDialog;
                var category = MonoSingleton<GameController>.Instance.MagicBox.GetCategoryById(shopElement.Id);

                uiDialog.OpenWardrobe(category, shopElement.Id);
            }
            else
            {
                MonoSingleton<GameController>.Instance.MyShop.UnlockLotComplete(shopItemDatas[i].id, onReceivingCutsceneComplete);
            }
        }
    }
    public override string GetUIPrefabName()
    {
        return shopItemSource.GetUIPrefabName();
    }

    public override string GetUIPrefabBundleName()
    {
        return shopItemSource.GetUIPrefabBundleName();
    }

    public override string GetUIPrefabPath()
    {
        return shopItemSource.GetUIPrefabPath();
    }

    public override string GetAnalyticsName()
    {
        // E.g. ShopItemId "hat" gives "shop_hat".
        return $"shop_{ShopItemId}";
    }


}
