/*
 * Fills the Halloween shop from a category asset in an asset bundle, creating one pooled UI
 * element per entry. Each update first returns the shown elements to the pool, then rebuilds them
 * in category order. Each item is locked until the item before it has been purchased, which forms
 * a purchase chain. Init must run before any update or destroy, because both use the pool it
 * creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIHalloweenShopContainer : UIContainer<UIHalloweenShopElement, BaseLockedObject> {

    [SerializeField]
    private string _categoryId;
    [SerializeField]
    private string _eventId;
    [SerializeField]
    private string _categoryAssetName = "Halloween2019Data";
    [SerializeField]
    private string _categoryBundleName = "settings";

    [SerializeField]
    private string _shopIconsAssetName = "ShopItemsSpriteCollection";
    [SerializeField]
    private string _shopIconsBundleName = "event_halloween2019";

    /// <summary>
    /// Elements currently shown, in category order; GetShopItems exposes this same list.
    /// </summary>
    private List<UIHalloweenShopElement> _elements = new List<UIHalloweenShopElement>();
    /// <summary>
    /// Reuses element instances across updates, so repeated updates avoid new instantiation.
    /// </summary>
    private MonoPool<UIHalloweenShopElement> _pool;

    protected override string GetKey(BaseLockedObject origin) {
        return origin.Id;
    }

    private void OnDestroy() {
        ClearPool();
    }

    public void Init() {
        _pool = new MonoPool<UIHalloweenShopElement>(() => Instantiate<UIHalloweenShopElement>(elementTemplate, elementsRoot));
    }

    public void UpdateContainer(HalloweenEventItem eventItem) {
        // Elements from the previous update go back to the pool before the rebuild, so entries
        // never pile up.
        HideElements();
        HalloweenCategoryData categoryData = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<HalloweenCategoryData>(_categoryBundleName, _categoryAssetName, false);
        SpriteCollection shopIcons = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<SpriteCollection>(_shopIconsBundleName, _shopIconsAssetName, false);

        // If the category asset isn't loaded, the container stays empty after HideElements.
        if (categoryData != null) {
            Sprite goalSprite = eventItem.GetGoalSprite();
            ShopElement prevElement = null;
            for (int i = 0; i < categoryData.data.Length; i++) {
                UIShopElementData shopElData = categoryData.data[i];

                var instance = _pool.GetObject();
                instance.Origin = GetOrigin(shopElData, eventItem);
                ShopElement currentShopElement = instance.CastOrigin<ShopElement>();
                // Purchasability is checked against the event's saved collected points in the
                // cross currency.
                bool canPurchase = currentShopElement.CanPurchase(SoftCurrencyType.CrossCurrency, eventItem.GetCollectedPointsFromSave());

                instance.Init(eventItem, GetShopElementIcon(shopElData, shopIcons), goalSprite, canPurchase);
                _elements.Add(instance);

                // Chain lock example: with A purchased and B not, B stays open while C is
                // force-locked; the first item is never force-locked.
                if(i > 0 && prevElement.IsPurchased() == false) {
                    instance.ForceLockObject();
                }
                
                prevElement = currentShopElement;
            }
        }
    }

    private ShopElement GetOrigin(UIShopElementData shopElData, HalloweenEventItem eventItem) {
        ShopElement origin;
        // Multi-item bundles come from the event item; single items come from the MagicBox shop by
        // id.
        if (shopElData.shopElementType == ShopElementType.Multi) {
            origin = eventItem.GetShopElementByData(shopElData);
        } else {
            origin = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopElData.id);
        }
        return origin;
    }

    /// <summary>
    /// Uses the first sprite of the icon group matching the item id; otherwise uses the entry's own
    /// bundle sprite, or null when it has none.
    /// </summary>
    private Sprite GetShopElementIcon(UIShopElementData shopElData, SpriteCollection shopIconsData) {
        if(shopIconsData != null) {
            SpriteCollection.SpriteGroup group = shopIconsData.GetSpriteGroup(shopElData.id);
            if(group != null && group.sprites.Length > 0) {
                return group.sprites[0];
            }
            
        }

        return shopElData.AssetBundleSprite == null ? null : shopElData.AssetBundleSprite.GetSource();
    }

    private void HideElements() {
        for(int i = 0; i < _elements.Count; i++) {
            // Each element is reset before it returns to the pool, so reused instances don't keep
            // old state.
            _elements[i].Reset();
            _pool.TakeObject(_elements[i]);
        }
        _elements.Clear();
    }

    private void ClearPool() {
        for (int i = 0, count = _elements.Count; i < count; i++) {
            Destroy(_elements[i]);
        }
        _elements.Clear();
        _pool.ClearPool();
    }

    /// <summary>
    /// Returns the live list, which the next UpdateContainer clears and refills.
    /// </summary>
    public List<UIHalloweenShopElement> GetShopItems() {
        return _elements;
    }
}
