/*
 * Reward that unlocks the shop lot named by _lotId and looks up the matching shop element in
 * MagicBox each time it needs it. ReceiveReward unlocks the lot silently and, when both the
 * element and analytics exist, reports it with the source "reward". DoPostAction then checks the
 * current scene. If the scene can't show the element, it unlocks the element and opens the
 * wardrobe on its category; otherwise it completes the lot unlock.
 */
using JetBrains.Annotations;
using UnityEngine;

public class ShopReward : BaseReward
{
    public ShopReward(string lotId) : base(0, RewardType.ShopItem)
    {
        _lotId = lotId;
    }
    
    [CanBeNull] public Sprite GetUISprite()
    {
        var shopItem = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(_lotId);
        if (shopItem == null)
        {
            return null;
        }
        
        return shopItem.Sprite;
    }

    public override string GetAnalyticsName()
    {
        return $"shop_{_lotId}";
    }
    
    public override string GetUIPrefabName()
    {
        return "shopitem";
    }

    public override bool IsReceivableFromRoulette()
    {
        var shopItem = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(_lotId);
        if (shopItem == null)
        {
            // A missing element is logged and counts as not receivable.
            Debug.LogErrorFormat("Shop Element with id {0} has not been found", _lotId);
            return false;
        }
        
        return shopItem.CanReceiveAsReward();
    }

    public override void ReceiveReward(RecieveRewardData recieveData = default)
    {
        MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(_lotId);
        ShopElement se = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(_lotId);
        if (se != null && MonoSingleton<AnalyticsController>.HasInstance)
        {
            var sourceParameters = new SourceParameters()
            {
                sourceId = "reward",
                sourceTypeId = recieveData.sourceTypeId ?? "none"
            };
            MonoSingleton<AnalyticsController>.Instance.TrackCustomizeLocation(se, sourceParameters);
        }
    }

    public override void DoPostAction()
    {
        string sceneName = GameManager.SceneModule.CurrentScene;
        // The element must exist at this point, because this lookup has no null branch before
        // shopItem is used.
        var shopItem = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(_lotId);
        
        if (!shopItem.IsAvailableOnScene(sceneName))
        {
            shopItem.UnlockElementSilent();
            
            var gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            // The category is looked up by the element's Id, and the wardrobe opens with that
            // element selected.
            var category = MonoSingleton<GameController>.Instance.MagicBox.GetCategoryById(shopItem.Id);
            gameUI.OpenWardrobe(category, shopItem.Id);
        }
        else
        {
            MonoSingleton<GameController>.Instance.MyShop.UnlockLotComplete(_lotId);    
        }
    }

    public string ShopItemId
    {
        get { return _lotId; }
    }

    private string _lotId;
}
