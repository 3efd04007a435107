/*
 * Base for the bank popup. It checks that opening is possible, reports the window state to the
 * special-offers controller and keeps a pool of offer elements. OpenPopup opens only when IAP is
 * initialized and offers have been received; otherwise it shows "LostConnectionDialog". OpenWindow
 * runs the base open, UpdateChest, CreateOffersLayout, CheckForFUE and then the virtual OpenInit,
 * where the subclass builds its pages. Offer elements are kept in _poolElements by key and listed
 * in OfferPanels. _pageCount counts OfferPanels entries and decides the bank index and whether the
 * "open_bank" FUE can show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core;
using DG.Tweening;
using UnityEngine;

public abstract class UIBankPopupBase : UIPopupWindow
{
    #region Fields

    /// <summary>
    /// Raised once for each distinct element added to OfferPanels in UpdateOfferElement.
    /// </summary>
    private int _pageCount;

    private UISecretChestTab _secretPanel;

    private RectTransform _rectOf;
    private Tween _moveTween;

    /// <summary>
    /// First gate checked by IsChestEnabled.
    /// </summary>
    [SerializeField] private bool _chestEnabled = false;

    #endregion

    #region Methods

    public abstract SpecialOfferLocation Location();
    public abstract void RemovePack(UIBaseSpecialOfferPopup pack);
    public void OnRestorePurchasesButtonClick()
    {
        IapController.Instance.PaymentSystem.RestorePurchases();
    }

    public void OnToggleClick(int index)
    {
    }

    /// <summary>
    /// List order sets the indices returned by GetIndexByOffer.
    /// </summary>
    private List<UINewBankOfferElement> OfferPanels = new List<UINewBankOfferElement>();

    public void SetFocusOnOffer(SpecialOffer offer, bool setFocusOnNextFrame = true)
    {
        int index = GetIndexByOffer(offer);

        if (index == -1) return;
    }

    public void Start()
    {
        UpdateChest();
    }

    /// <summary>
    /// itemId may be left null. The fields are packed into SourceParameters and passed on to
    /// IapController.
    /// </summary>
    public void SetSource(string sourceTypeId, string sourceId, string itemId = null)
    {
        SetSource(new SourceParameters {sourceTypeId = sourceTypeId, sourceId = sourceId, itemId = itemId});
    }

    public void SetSource(SourceParameters sourceParams) { IapController.Instance.SetSourceParams(sourceParams); }

    /// <summary>
    /// OpenWindow already runs CreateOffersLayout and CheckForFUE without a target. They then run
    /// again here with the target offer.
    /// </summary>
    public void OpenWindowFocusedOnOffer(SpecialOffer targetOffer)
    {
        OpenWindow();
        CreateOffersLayout(targetOffer);
        SetFocusOnOffer(targetOffer);
        CheckForFUE();
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            //Purchase one of offers from shop
            case UIEventType.ProductPurchased:
                CreateOffersLayout();
                break;

            //Special offers list was refreshed, need to refresh list of offers
            case UIEventType.OffersExpired:
                CreateOffersLayout();
                break;
        }
    }

    /// <summary>
    /// A missing or uninitialized IapController hands the caller's callback to the dialog. The
    /// offers-not-received path closes the window and opens the dialog without a callback.
    /// CheckForFUE runs only after a successful base open.
    /// </summary>
    public override void OpenPopup(Action<PopupCallbackParameters> callback)
    {
        if (!IapController.HasInstance || !(IapController.Instance.IsInitialized()))
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", callback, TypeMessage.WaitForIAPInitialized);
            return;
        }

        if (!(GameController.Instance.SpecialOffers.IsOffersReceived()))
        {
            CloseWindow();
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", null, TypeMessage.CheckConnection);
            return;
        }

        base.OpenPopup(callback);
        CheckForFUE();
    }

    /// <summary>
    /// The state is reported as closed after the base close. UIBaseSpecialOfferPopup.OpenWindow
    /// reports it as open.
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        GameController.Instance.SpecialOffers.ReportSpecialOfferWindowStateChange(false);
    }
    #region Secret Chest tab

    public UISecretChestTab GetSecretChestTab()
    {
        return _secretPanel;
    }

    public void OnSecretChestTabClick()
    {
        SetFocusOnSecretTab(true);
    }

    public void OnOffersTabClick()
    {
        SetFocusOnFirstOffer(true);
    }

    public void OnBankTabClick()
    {
        SetFocusOnBank(true);
    }

    private void UpdateChest()
    {
    }

    #endregion

    /// <summary>
    /// Checks three gates in order: the serialized flag, not in Match3 state, and the roulette
    /// being enabled.
    /// </summary>
    private bool IsChestEnabled()
    {
        if (!_chestEnabled) return false;

        if (GameController.Instance.IsMatch3State) return false;

        return GameController.Instance.Roulette.IsRouletteEnabled();
    }

    private void OpenBankTab(bool arg0)
    {
    }

    private void OpenSecretTab(bool arg0)
    {
    }
    
    private void OpenFirstSaleTab(bool arg0)
    {
    }

    private void SetFocusOnBank(bool setFocusOnNextFrame = true)
    {
        // The bank is the last page. For example, _pageCount 3 gives index 2. Zero or one page
        // gives -1 and the method returns.
        var index = _pageCount <= 1 ? -1 : _pageCount - 1;

        if (index == -1) return;
    }

    private void SetFocusOnSecretTab(bool setFocusOnNextFrame = true)
    {
        var index = 0;
    }

    private void SetFocusOnFirstOffer(bool setFocusOnNextFrame = true)
    {
        // The first offer moves to index 1 when the chest is enabled, since the secret tab uses
        // index 0.
        var index = !IsChestEnabled() ? 0 : 1;
    }

    /// <summary>
    /// Starts at 0, or 1 with the chest enabled, and counts through OfferPanels using reference
    /// equality. With the chest on, the third panel gives 3. An offer that is not listed gives -1.
    /// </summary>
    private int GetIndexByOffer(SpecialOffer offer)
    {
        var index = !IsChestEnabled() ? 0 : 1;

        foreach (var panel in OfferPanels)
        {
            if (offer == panel.SpecialOffer)
            {
                return index;
            }
            index++;
        }

        return -1;
    }

    private void CreateOffersLayout(SpecialOffer targetOffer = null)
    {
    }

    /// <summary>
    /// Needs the bank FUE to be unshown and more than one page. The FUE window opens before
    /// "open_bank" is loaded, and only if it is found and not already visible.
    /// </summary>
    private void CheckForFUE()
    {
        var fueGuid = "open_bank";
	    if (!StorageController.Instance.IAPHistory.IsBankFUEShowed && _pageCount > 1)
        {
            var fueWindow = UIMainController.Instance.GetWindow<UIGameFUEWindow>("GameFUE");

            if (fueWindow != null && !fueWindow.IsWindowVisible())
            {
                fueWindow.OpenWindow();
                fueWindow.LoadFUE(fueGuid);
            }
        }
    }

    private void GetOffers(SpecialOffer targetOffer = null)
    {
        UpdateOfferElement(SpecialOfferLocation.Default, targetOffer);
    }

    private void UpdateOfferElement(SpecialOfferLocation location, SpecialOffer offer = null)
    {
        var controller = GameController.Instance.SpecialOffers;

        // Falls back to the controller's store offer for the location when no offer is given or it
        // is unavailable there. If that is null too, nothing changes.
        if (offer == null || !offer.IsAvailableOnLocation(location))
        {
            offer = controller.GetStoreSpecialOfferByLocation(location);
        }

        var newBankOfferElement = offer == null ? null : GetOfferElement(location, controller.GetSpecialOfferSO(offer));

        if (newBankOfferElement != null)
        {
            // An element is counted only once, but it is re-initialized with the current offer on
            // every call.
            if (!OfferPanels.Contains(newBankOfferElement))
            {
                OfferPanels.Add(newBankOfferElement);
                _pageCount++;
            }

            newBankOfferElement.Initialize(offer, controller.GetSpecialOfferSO(offer));
        }
    }

    private UINewBankOfferElement GetOfferElement(SpecialOfferLocation location, SpecialOfferSO offerSO)
    {
        // Key is the SO's newBankElement joined with the location's enum name, so each combination
        // gets its own pooled element.
        var key = offerSO.newBankElement + location.ToString();
        return GetOfferElement(key, offerSO);
    }

    /// <summary>
    /// One element per key. It is created by GetNewBankOfferElement on the first request and reused
    /// afterwards.
    /// </summary>
    private readonly Dictionary<string, UINewBankOfferElement> _poolElements = new Dictionary<string, UINewBankOfferElement>();

    private UINewBankOfferElement GetOfferElement(string key, SpecialOfferSO offerSO)
    {
        UINewBankOfferElement element = null;
        if (_poolElements.ContainsKey(key))
        {
            element = _poolElements[key];
        }
        else
        {
            element = offerSO.GetNewBankOfferElement();
            _poolElements.Add(key, element);
        }
        return element;
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        UpdateChest();
        CreateOffersLayout();
        CheckForFUE();
        // OpenInit runs last, after the offer layout and FUE check.
        OpenInit();
    }

	public void CloseWindowAction()
	{
		// Closes through the base overload with a new, empty PopupCallbackParameters.
		CloseWindow(new PopupCallbackParameters());
	}
	
    public virtual void OpenInit()
    {
        GameController.Instance.SpecialOffers.InitBankOffers(Location());
    }

    public virtual void AddPack(UIBaseSpecialOfferPopup pack)
    {
        AddChildPopup(pack);
    }

    private void Update()
    {
    }

    /// <summary>
    /// Nulls the field after killing, so repeated calls do nothing.
    /// </summary>
    private void KillMoveTween()
    {
        if (_moveTween != null)
        {
            _moveTween.Kill();
            _moveTween = null;
        }
    }

    /// <summary>
    /// Resumes at the end of the current frame and must be run through StartCoroutine.
    /// </summary>
    private IEnumerator DoOnNextFrame(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }

    #endregion
}
