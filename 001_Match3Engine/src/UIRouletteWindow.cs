/*
 * Drives a roulette popup through three states that it reads from the shared roulette controller:
 * an offer of a paid or gift spin, a free-spin bubble pick, and a reward view. SetData loads the
 * animation settings and must run first, because UpdateElements reads them to choose the sprite
 * variant. A play press either claims a gift spin or starts a store purchase, and the later
 * ProductPurchased event re-runs UpdateElements. In the free-spin state a bubble click goes to the
 * bubbles component, and ShowReward performs the spin, shows the won sector and keeps it so that
 * closing the window runs its reward post actions.
 */
using DevToDev.Analytics;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;


public class UIRouletteWindow : UIBaseWindow
{
    [SerializeField]
    private TMP_Text _titleTextElement;
    [SerializeField]
    private GameObject _goBuyButton;
    [SerializeField]
    private TMP_Text _priceTextElement;
    [SerializeField]
    private UIRouletteBubbles _rouletteBubbles;
    [SerializeField]
    private GameObject _getRewardButton;
    [SerializeField]
    private UIRouletteReward _rouletteReward;
    [SerializeField]
    private GameObject _goBubblesRoot;
    [SerializeField]
    private string _textKeyTitleBuy;
    [SerializeField]
    private string _textKeyTitleSelect;
    [SerializeField]
    private string _textKeyTitleGetReward;
    [SerializeField]
    private string _textKeyInfiniteLivesReward;
    [SerializeField]
    private UISpriteVariants[] _spriteVariants;
    [SerializeField]
    private string _textKeyGift;

    private Roulette _roulette;
    private IAPProduct _product;
    private UIRouletteAnimationSettings _animSettings;
    /// <summary>
    /// Sector won by the last successful spin. ShowReward sets it and CloseWindow clears it after
    /// running its post actions, so a second close does not repeat them.
    /// </summary>
    private RouletteSector _sector;
    /// <summary>
    /// Set by SetData. Gift spins are offered only when this is true and the controller also
    /// reports a gift available for this roulette.
    /// </summary>
    private bool _useGift;

    public override void CloseWindow()
    {
        base.CloseWindow();
        if (_sector != null)
        {
            _sector.GetRewardList().InvokeAllPostActions();
            _sector = null;
        }
    }

    public void SetData(Roulette roulette, bool useGift = false)
    {
        _roulette = roulette;
        _useGift = useGift;
        _product = _roulette.GetIAPProduct();
        // The settings are looked up by asset name in the "settings" bundle. UpdateSkin
        // dereferences the result to read spriteIndex.
        _animSettings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<UIRouletteAnimationSettings>("settings", _roulette.AnimationSettingsAsset, true);

        _goBubblesRoot.SetActive(true);
        _rouletteReward.gameObject.SetActive(false);

        _rouletteBubbles.SetData(this, _animSettings);
        UpdateElements();
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.OnOpenRouletteWindow(_roulette);
        }
    }

    public void OnPlayButtonClick()
    {
        // Checks run in priority order: free spin, then gift, then paid product. While a free spin
        // is pending, a play press does nothing, because the player picks a bubble instead.
        if (MonoSingleton<GameController>.Instance.Roulette.IsFreeSpin(_roulette))
        {
            return;
        }

        if (IsGiftAvailable())
        {
            // The window refreshes only when the controller grants the gift spin.
            if (MonoSingleton<GameController>.Instance.Roulette.GetGiftSpin(_roulette))
            {
                UpdateElements();
            }
            return;
        }

        if (_product != null)
        {
            // The purchase result reaches this window as a ProductPurchased event, which
            // ReceiveUIEvents handles.
            MonoSingleton<IapController>.Instance.BuyProductID(_product);
            return;
        }
    }

    public void OnGetRewardButtonClick()
    {
        CloseWindow();
    }

    public void OnBubbleClick(UIRouletteBubble bubble)
    {
        // Bubbles react only while a free spin is pending, and other clicks are ignored.
        if (MonoSingleton<GameController>.Instance.Roulette.IsFreeSpin(_roulette))
        {
            _rouletteBubbles.BlowUpBubble(bubble);
        }
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            case UIEventType.ProductPurchased:
                UpdateElements();
                break;
        }
    }

    public void UpdateElements()
    {
        UpdateSkin();
        UpdateBaseElements();
        UpdateBubbles();
    }

    public void ShowReward()
    {
        RouletteSector sector;
        // Spin reports success through its return value. On failure the bubbles stay visible and
        // no sector is stored.
        if (MonoSingleton<GameController>.Instance.Roulette.Spin(_roulette, out sector))
        {
            _goBubblesRoot.SetActive(false);
            _getRewardButton.SetActive(true);
            _titleTextElement.text = GetRewardText(sector);
            _rouletteReward.gameObject.SetActive(true);

            var rewList = sector.GetRewardList();
            _rouletteReward.SetData(rewList);

            // Stored so that CloseWindow can run this reward list's post actions.
            _sector = sector;

            // The reward animation starts half a second after the reward panel appears.
            InvokeHelper.Invoke(() =>
            {
                PlayRewardAnimation(_rouletteReward.GetRewardAnimationData(rewList));
            }, 0.5f);
        }
    }

    private void PlayRewardAnimation(IEnumerable<RewardAnimationData> rewards)
    {
        // Each reward animates toward the RewardAnimation target of the game window registered as
        // "GameUI".
        var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        foreach (var data in rewards)
        {
            data.uiElement.Play(data.reward, window.RewardAnimation);
        }
    }

    public RectTransform GetBubblesRoot()
    {
        return _rouletteBubbles.transform as RectTransform;
    }

    public GameObject GetBuyButtonGameObject()
    {
        return _goBuyButton;
    }

    private string GetRewardText(RouletteSector sector)
    {
        // The title comes from the roulette item name first, then from the infinite lives
        // duration, and otherwise from the generic reward text.
        var itemReward = sector.GetRewardList().GetRewardByType<RouletteItemReward>();
        if (itemReward != null)
        {
            var itemId = itemReward.ItemId;
            var item = ResourceManager.GetRouletteItemsCollections().GetItemById(itemId);
            return Language.Get(item.GetTextKey(), "Common");
        }
        var infReward = sector.GetRewardList().GetRewardByType<InfiniteLivesReward>();
        if (infReward != null)
        {
            // This is integer division, so an amount of 5400 gives 90 minutes and an amount of 90
            // gives 1.
            var minutes = infReward.GetAmount() / 60;
            return string.Format(LocalizationUtils.GetPluralized(_textKeyInfiniteLivesReward, "Common", minutes), minutes);
        }

        return Language.Get(_textKeyTitleGetReward, "Common");
    }

    private void UpdateSkin()
    {
        foreach (var component in _spriteVariants)
        {
            component.SwitchToVariant(_animSettings.spriteIndex);
        }
    }

    private void UpdateBaseElements()
    {
        // The reward button and panel are hidden in every state, and ShowReward turns them back
        // on.
        _getRewardButton.SetActive(false);
        _rouletteReward.gameObject.SetActive(false);
        if (MonoSingleton<GameController>.Instance.Roulette.IsFreeSpin(_roulette))
        {
            _titleTextElement.text = Language.Get(_textKeyTitleSelect, "Common");
            _goBuyButton.SetActive(false);
            return;
        }

        if (IsGiftAvailable())
        {
            _titleTextElement.text = Language.Get(_textKeyTitleBuy, "Common");
            _goBuyButton.SetActive(true);
            _priceTextElement.text = Language.Get(_textKeyGift, "Common");
            return;
        }

        if (_product != null)
        {
            _titleTextElement.text = Language.Get(_textKeyTitleBuy, "Common");
            _goBuyButton.SetActive(true);
            _priceTextElement.text = string.Format("{0} {1}", _product.GetPrice(), _product.GetCurrency());
            return;
        }
        // With no free spin, no gift and no product, the buy button hides and the title keeps its
        // previous text.
        _goBuyButton.SetActive(false);
    }

    private void UpdateBubbles()
    {
        // A pending free spin shows question bubbles for the player to pick. Otherwise the bubbles
        // show images and start their decorative animation.
        if (MonoSingleton<GameController>.Instance.Roulette.IsFreeSpin(_roulette))
        {
            _rouletteBubbles.ShowQuestions();
            return;
        }
        _rouletteBubbles.ShowImages();
        _rouletteBubbles.StartDecorBubbles();
    }

    private bool IsGiftAvailable()
    {
        return _useGift && MonoSingleton<GameController>.Instance.Roulette.IsGiftAvailable(_roulette);
    }
}
