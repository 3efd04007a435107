/*
 * Bank product tile that adds an icon loaded by product key. When a bank special offer exists for
 * that key, it swaps the plain price for a discount widget and routes purchases to the offer's
 * product.
 */
using Assets.Scripts._4_UI.Windows;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIProduct : UIProductBase
{
    public Image iconImage;
    [SerializeField] private UIProductDiscount _productDiscount;

    private StoreSpecialOffer _storeSpecialOffer;

    protected override void OnOriginSet()
    {
        // A missing asset makes Resources.Load return null and the .asset access throw; a
        // non-Sprite asset leaves the sprite null through the as cast.
        iconImage.sprite = Resources.Load<AssetReferenceSO>($"UI/BankSprites/{Origin.Key}").asset as Sprite;
        base.OnOriginSet();
        // Cached so that OnButtonClick buys the offer's product rather than Origin.
        _storeSpecialOffer = MonoSingleton<GameController>.Instance.SpecialOffers.GetBankSpecialOffer(Origin.Key);
        UpdateDiscount();
    }

    public override void OnButtonClick()
    {
        if (_storeSpecialOffer != null)
        {
            var product = MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(_storeSpecialOffer.GetProductKey());
            IapController.Instance.BuyProductID(product);
        }
        else
        {
            base.OnButtonClick();
        }
    }

    private void UpdateDiscount()
    {
        var specialOffer = MonoSingleton<GameController>.Instance.SpecialOffers.GetBankSpecialOffer(Origin.Key);

        if (specialOffer != null)
        {
            _productDiscount.gameObject.SetActive(true);
            _productDiscount.SetDiscount(specialOffer);
            priceTextElement.gameObject.SetActive(false);
        }
        else
        {
            _productDiscount.gameObject.SetActive(false);
            priceTextElement.gameObject.SetActive(true);
        }
    }
}
