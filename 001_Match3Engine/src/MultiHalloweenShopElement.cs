/// <summary>
/// Shop element that stands for a bundle: silently unlocking it finds each bundled item's id in the
/// MagicBox shop and silently unlocks that element instead, without calling the base unlock.
/// </summary>
public class MultiHalloweenShopElement : ShopElement {
    private UIShopElementData _shopElementData;

    public MultiHalloweenShopElement(UIShopElementData shopElementData) : base(shopElementData) {
        _shopElementData = shopElementData;
    }

    public override void UnlockElementSilent() {
        HalloweenMultiShopElementData multiShopData = _shopElementData as HalloweenMultiShopElementData;
    
        for(int i = 0; i < multiShopData.data.Length; i++) {
            ShopElement shopElement = GameController.Instance.MagicBox.GetShopElementById(multiShopData.data[i].id);
            shopElement.UnlockElementSilent();
        }
    }
}
