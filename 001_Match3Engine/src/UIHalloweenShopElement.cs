/*
 * One Halloween shop item: shows its icon, price and purchased check mark, and tracks whether a
 * tap may buy it. Init sets the state from the origin shop element. The container may call
 * ForceLockObject afterwards to block buying until the previous item is bought. A tap either buys
 * the item through the event item or asks the event item to show a warning.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIHalloweenShopElement : UILockedObject {

    [SerializeField]
    private Image _currencyIcon;
    [SerializeField]
    private TextMeshProUGUI _priceText;

    [SerializeField]
    private GameObject _checkMark;
    [SerializeField]
    private GameObject _price;

    [SerializeField]
    private Image _background;
    [SerializeField]
    private Color _lockedColor;

    private bool _canPurchase;
    private bool _enoughForPurchase;
    private bool _isLocked;

    private HalloweenEventItem _eventItem;

    public void Init(HalloweenEventItem eventItem, Sprite icon, Sprite goalSprite, bool enoughForPurchase) {
        _eventItem = eventItem;
        SetIcon(icon);
        SetCurrencyIcon(goalSprite);
        var shopElement = CastOrigin<ShopElement>();
        SetPrice(shopElement.GetPrice(SoftCurrencyType.CrossCurrency));

        var isPurchased = shopElement.IsPurchased();
        _checkMark.SetActive(isPurchased);
        _price.SetActive(!isPurchased);
        _enoughForPurchase = enoughForPurchase;
        // Buying needs enough points and an item that isn't already purchased.
        _canPurchase = enoughForPurchase && !isPurchased;
    }
    public void ForceLockObject() {
        _background.color = _lockedColor;
        LockedSprite.GetComponent<Image>().color = _lockedColor;
        // Runs after Init and overrides the buy permission that Init set.
        _canPurchase = false;
        _isLocked = true;
    }

    public void SetCurrencyIcon(Sprite sp) {
        _currencyIcon.sprite = sp;
    }

    public void SetPrice(int price) {
        // A price of zero or less hides both the price text and the currency icon.
        if(price > 0) {
            _priceText.text = price.ToString();
        } else {
            _priceText.gameObject.SetActive(false);
            _currencyIcon.gameObject.SetActive(false);
        }
    }

    public void SetIcon(Sprite sp) {
        PhotoImage.sprite = sp;
    }

    public void PurchaseElement() {
        ShopElement shopElement = CastOrigin<ShopElement>();
        if (_canPurchase) {
            // The flag is cleared before buying, so a second tap can't buy the item again.
            _canPurchase = !_canPurchase;
            _eventItem.PurchaseItem(shopElement);
        } else if(_isLocked || !shopElement.IsPurchased()) {
            _eventItem.ShowWarningInfoPopUp(_isLocked);
        }
    }
}
