/*
 * Shows one purchasable pack. InitView stores the pack and its offer, writes the price, coin
 * amount, old price and discount percent through format text setters, then spawns a UI element for
 * each reward. Reward prefabs come from the serialized getter asset, and CalculateLayout must be
 * called separately to arrange them. Buying goes through IapController and reports the outcome to
 * offer analytics; subclasses override the click handler to report it differently.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ControlledLayout;

public class UiPackElement : MonoBehaviour
{
    [SerializeField] protected FormatTextSetter _productTextSetter;

    [SerializeField] protected FormatTextSetter _coinsTextSetter;

    [SerializeField] protected FormatTextSetter _previousProductTextSetter;

    [SerializeField] protected FormatTextSetter _percentTextSetter;

    [SerializeField] protected UIControlledLayout _rewardsLayout;

    /// <summary>
    /// Serialized as a ScriptableObject and cast to IUiRewardPrefabGetter when used; the Validate
    /// attribute names the interface the asset is expected to implement.
    /// </summary>
    [SerializeField] [Validate(typeof(IUiRewardPrefabGetter))]
    protected ScriptableObject _rewardPrefabGetter;

    public IOfferPack Pack { get; private set; }

    public IOffer Offer { get; private set; }

    public void InitView(IOfferPack pack, IOffer offer)
    {
        // These must be set before OnBuyButtonClick, which reads Pack and Offer.
        Pack = pack;
        Offer = offer;

        IIapProduct iapProduct = Pack.GetIapProduct();
        _productTextSetter.SetText(new object[]
        {
            iapProduct.GetPrice(),
            iapProduct.GetCurrency()
        });
        _coinsTextSetter.SetText(new object[]
        {
            pack.RewardsList.GetCoinsValue()
        });

        IIapProduct previousIapProduct = Pack.GetPreviousIapProduct();
        // With no previous product, the old-price text keeps whatever it already showed.
        if (previousIapProduct != null)
        {
            _previousProductTextSetter.SetText(new object[]
            {
                previousIapProduct.GetPrice(),
                previousIapProduct.GetCurrency()
            });
        }

        _percentTextSetter.SetText(new object[]
        {
            Pack.GetPercent()
        });

        UpdateRewardsElements();
    }

    public virtual void OnBuyButtonClick()
    {
        MonoSingleton<IapController>.Instance.BuyProductID(Pack.GetIapProduct(), (product, result) =>
        {
            EventManager.Instance.Call<IOffersAnalytics>(x => x.OnOfferPurchase(product, result, Offer));
        });
    }

    public void CalculateLayout()
    {
        if (_rewardsLayout != null)
        {
            _rewardsLayout.CalculateLayout();
        }
    }

    protected virtual void UpdateRewardsElements()
    {
        if (_rewardsLayout != null)
        {
            // Each call adds new reward elements without removing earlier ones.
            for (int i = 0; i < Pack.RewardsList.Rewards.Count; i++)
            {
                UiReward prefab = (_rewardPrefabGetter as IUiRewardPrefabGetter)
                    .GetUiPrefab(Pack.RewardsList.Rewards[i]);
                // Rewards whose type has no prefab are skipped, so the row can show fewer items
                // than the pack holds.
                if (prefab == null)
                {
                    continue;
                }

                UiReward newItem = Instantiate(prefab, _rewardsLayout.transform);
                // The new element has its assets loaded and is registered with the layout, and
                // only then receives its reward data.
                AssetReferenceUtils.LoadAssets(newItem.gameObject);
                _rewardsLayout.AddChild(newItem.transform as RectTransform);
                newItem.SetReward(Pack.RewardsList.Rewards[i]);
            }
        }
    }
}
