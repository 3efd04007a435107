/*
 * Wraps a roulette item found by ItemId and hands receiving and analytics naming to the child
 * reward that the item creates. The item and its child are fetched once in the constructor. Post
 * actions run the child's first, then the item's.
 */
using UnityEngine;

public class RouletteItemReward : BaseReward
{
    public RouletteItemReward(string itemId) : base(0, RewardType.RouletteItem)
    {
        ItemId = itemId;

        _item = GetRouletteItem();
        _childReward = _item.CreateChildReward();
    }

    public string ItemId { get; private set; }

    public override string GetUIPrefabName()
    {
        return "rouletteitem";
    }

    public override void ReceiveReward(RecieveRewardData recieveData = default)
    {
        _childReward.ReceiveReward(recieveData);
    }

    public override bool IsReceivableFromRoulette()
    {
        // This looks the item up again instead of using the cached one. It requires both the
        // item's conditions and the child's eligibility.
        return GetRouletteItem().CheckConditions() && _childReward.IsReceivableFromRoulette();
    }

    public override void DoPostAction()
    {
        _childReward.DoPostAction();
        _item.DoPostAction();
    }

    public Sprite GetUIRouletteSprite()
    {
        return GetRouletteItem().GetUIRouletteSprite();
    }

    private RouletteItem GetRouletteItem()
    {
        return ResourceManager.GetRouletteItemsCollections().GetItemById(ItemId);
    }

    private RouletteItem _item;
    private BaseReward _childReward;

    public override string GetAnalyticsName()
    {
        return _childReward.GetAnalyticsName();
    }
}
