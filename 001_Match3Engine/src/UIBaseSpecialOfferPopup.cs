/*
 * Base popup for a single special offer, holding the offer and its SO for filling in the title and
 * description. Init stores them only once, while OpenWindow with arguments always replaces them
 * before opening. Opening reports the offer window as open, and for offers whose flags equal Game
 * it hides the game's bottom elements until the callback fires. Closing does nothing without an
 * offer. For non-Game offers it happens only for one-time purchases, which are also removed from
 * "BankPopup".
 */
using System;
using TMPro;
using UnityEngine;

public abstract class UIBaseSpecialOfferPopup : UIPopupWindow, ILocalize
{
    [SerializeField] private TMP_Text _titleTextElement;
    [SerializeField] protected TMP_Text _descriptionTextElement;

    [NonSerialized] public ISpecialOffer _specialOffer;
    [NonSerialized] protected SpecialOfferSO _specialOfferSO;

    /// <summary>
    /// Set only by Init. OnLanguageSwitch refreshes text only once this is true.
    /// </summary>
    protected bool init = false;

    public override void OpenWindow()
    {
        base.OpenWindow();

        // Exact equality, so flags that combine Game with other locations do not match.
        if (_specialOffer.LocationFlags == SpecialOfferLocation.Game)
        {
            var gameUi = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            gameUi.HideBottomElements();

            _callback += (x) => {
                gameUi.ShowBottomElements();
            };
        }

        GameController.Instance.SpecialOffers.ReportSpecialOfferWindowStateChange(true);
    }

    public override void CloseWindow()
    {
        if (_specialOffer == null) return;

        // A non-Game offer that is not a one-time purchase ignores the close call and stays open.
        if (_specialOffer.LocationFlags != SpecialOfferLocation.Game)
        {
            if (_specialOffer.OneTimePurchase)
            {
                base.CloseWindow();
                var popup = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
                popup.RemovePack(this);
                GameController.Instance.SpecialOffers.ReportSpecialOfferWindowStateChange(false);
            }
        }
        else
        {
            base.CloseWindow();
            GameController.Instance.SpecialOffers.ReportSpecialOfferWindowStateChange(false);
        }
    }

    public void OnBuyButtonClick()
    {
        _specialOffer.Use();
    }

    public virtual void OpenWindow(ISpecialOffer specialOffer, SpecialOfferSO specialOfferSO)
    {
        // Set before OpenWindow because OpenWindow reads LocationFlags.
        _specialOffer = specialOffer;
        _specialOfferSO = specialOfferSO;
        OpenWindow();
        UpdateElements();
    }

    public virtual void UpdateElements()
    {
        // Closes an offer that is unavailable at its location but still fills in the texts
        // afterwards.
        if (!_specialOffer.IsAvailableOnLocation(_specialOffer.LocationFlags))
            CloseWindow();

        if (_titleTextElement)
        {
            _titleTextElement.text = _specialOfferSO.GetLocalizedTitleText();
        }

        if (_descriptionTextElement)
        {
            _descriptionTextElement.text = _specialOfferSO.GetLocalizedDescriptionText();
        }
    }

    public virtual void Init(ISpecialOffer specialOffer, SpecialOfferSO specialOfferSO)
    {
        if (!init)
        {
            _specialOffer = specialOffer;
            _specialOfferSO = specialOfferSO;
            init = true;
            UpdateElements();
        }
    }

    public void OnLanguageSwitch()
    {
        if (init)
            UpdateElements();
    }

    /// <summary>
    /// Needs _specialOffer to be set. UIBankPopup sorts its packs by this value.
    /// </summary>
    public int Priority
    {
        get { return _specialOffer.Priority; }
    }
}
