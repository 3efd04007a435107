/*
 * Shows the bank popup, which spreads special-offer packs over one or more pages and shows the
 * player's coin count. Packs come in through AddPack and RemovePack, which clear the ordered flag.
 * The next OpenInit sorts them by priority and reopens page 0. OpenPage then moves the first
 * packsCapacity packs into that page's grid. Opening locks input and, outside "Match3Scene",
 * pauses the garden event queue. CloseWindow undoes both under the same conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ControlledLayout;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIBankPopup : UIBankPopupBase
{
    /// <summary>
    /// One page of the bank, with its own pack grid, coin container and animation. Only root is
    /// toggled when switching pages.
    /// </summary>
    [Serializable]
    public class Page
    {
        public GameObject root;
        /// <summary>
        /// Maximum number of packs shown on this page. Zero or less means every pack in allPacks.
        /// </summary>
        public int packsCapacity;
        public ControlledLayout.UIControlledGrid packsLayout;
        public UIProductsContainer coinsContainer;
        public UITweenWindowAnimation coinsContainerAnimation;
    }

    #region Variables

    [Header("Bank")]
    public Page[] pages;

    public float openAnimationDelay;

    /// <summary>
    /// Packs in display order, shared by all pages. A transform has one parent, so each OpenPage
    /// takes the packs it shows away from any other page's grid.
    /// </summary>
    private List<UISpecialPack> allPacks = new List<UISpecialPack>();

    public ScrollRect scroll;

    public TextMeshProUGUI coins;
    
    public float coinsTextAnimationDurationMin = 0.5f;
    public float coinsTextAnimationDurationMax = 2f;

    protected int m_coins = 0;

    protected UIGameWindow m_gameUI;

    /// <summary>
    /// Stays -1 until the first OpenPage. ClosePage ignores -1 because it is out of range.
    /// </summary>
    protected int currentPage = -1;

    /// <summary>
    /// Looks up the "GameUI" window on first use and keeps it for later calls.
    /// </summary>
    protected UIGameWindow GameUI
    {
        get
        {
            if (m_gameUI == null)
            {
                m_gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            }

            return m_gameUI;
        }
    }

    /// <summary>
    /// Cleared by AddPack and RemovePack, so the next OpenInit re-sorts and rebuilds page 0.
    /// </summary>
    protected bool ordered;

    #endregion

    #region Methods

    /// <summary>
    /// base.OpenWindow runs UIBankPopupBase.OpenWindow, which calls OpenInit, so pages are built
    /// before the coin label is set.
    /// </summary>
    public override void OpenWindow()
    {
        EnableParticles();
        
        if (SceneLoader.HasInstance && SceneLoader.Instance.CurrentSceneName != "Match3Scene")
        {
            GameController.Instance.GardenSceneGameEventsQueue.IsActive = false;
        }

        BringToTheForeground();
        ControlAssistant.Instance.LockInput();
        base.OpenWindow();

        CoinsValue = GlobalStorageController.Instance.LocalStorage.GetLocalSaves().Progress.Coins;

        // In the match scene a visible inventory is hidden, and a callback is added to show it
        // again when the popup's callback fires.
        if (SceneLoader.HasInstance && SceneLoader.Instance.CurrentSceneName == "Match3Scene")
        {
            if (HUDController.Instance.UserPanelTrans.isElementShown)
            {
                HUDController.Instance.HideInventory();

                _callback += (x) => {
                    HUDController.Instance.ShowInventory();
                };
            }
        }
    }

    /// <summary>
    /// Stores the source parameters on IapController before the base OpenPopup runs its
    /// availability checks.
    /// </summary>
    public void OpenPopup(SourceParameters sourceParameters, Action<PopupCallbackParameters> callback)
    {
        IapController.Instance.SetSourceParams(sourceParameters);
        OpenPopup(callback);
    }

    private void EnableParticles()
    {
        foreach (var pack in GetComponentsInChildren<UISpecialPack>())
        {
            pack.EnableParticles();
        }
    }

    private void DisableParticles()
    {
        foreach (var pack in GetComponentsInChildren<UISpecialPack>())
        {
            pack.DisableParticles();
        }
    }

    /// <summary>
    /// Does nothing in "Match3Scene". Elsewhere it hides the HUD and adds a callback that shows it
    /// again.
    /// </summary>
    public void HideHUDAndShowOnClose()
    {
        if (SceneLoader.Instance.CurrentSceneName == "Match3Scene")
        {
            return;
        }

        GameUI.HideHUD();

        _callback += (x) => {
            GameUI.ShowHUD();
        };
    }

    public override void CloseWindow()
    {
        DisableParticles();
        ControlAssistant.Instance.UnlockInput();
        base.CloseWindow();

        if (SceneLoader.HasInstance && SceneLoader.Instance.CurrentSceneName != "Match3Scene")
        {
            GameController.Instance.GardenSceneGameEventsQueue.IsActive = true;
        }
    }

    public override SpecialOfferLocation Location()
    {
        return SpecialOfferLocation.Bank;
    }

    public override void OpenInit()
    {
        base.OpenInit();

        // Captured before ordered is reset, so a re-sort also forces page 0 to be rebuilt.
        bool packsChanged = !ordered;

        if (!ordered)
        {
            OrderByPriority();
            ordered = true;
        }

        // WA for container height calculations
        foreach (var page in pages)
        {
            page.coinsContainer.UpdateContainer();
        }

        // Reopening after the player left it on another page returns to page 0. It also rebuilds
        // page 0 whenever the pack set changed.
        if (currentPage != 0 || packsChanged)
        {
            OpenPage(0);
        }
    }

    public override void AddPack(UIBaseSpecialOfferPopup pack)
    {
        // Every pack is parented to the last page's grid, but only UISpecialPack instances enter
        // allPacks, so only those are ever laid out by OpenPage.
        base.AddPack(pack);

        if (pack is UISpecialPack)
        {
            allPacks.Add(pack as UISpecialPack);
        }
        
        pack.transform.SetParent(pages.Last().packsLayout.transform);
        pack.transform.localScale = Vector3.one;
        ordered = false;
    }

    public override void RemovePack(UIBaseSpecialOfferPopup pack)
    {
        // A pack that is not a UISpecialPack casts to null, and removing null from the list does
        // nothing.
        allPacks.Remove(pack as UISpecialPack);
        pack.gameObject.SetActive(false);
        ordered = false;
    }

    /// <summary>
    /// An out-of-range index is ignored. Otherwise the current page closes first, which is a no-op
    /// while currentPage is -1.
    /// </summary>
    public void OpenPage(int index)
    {
        if (index >= 0 && index < pages.Count())
        {
            ClosePage(currentPage);
            OpenPage(pages[index]);
            currentPage = index;
        }
    }

    private void OrderByPriority()
    {
        // Higher priority first: priorities 1, 5, 3 become 5, 3, 1. The order among equal
        // priorities is not guaranteed.
        allPacks.Sort((x, y) => y.Priority.CompareTo(x.Priority));
    }

    public void OpenPage(Page page)
    {
        page.packsLayout.Clear();
        
        // With 5 packs: capacity 2 gives 2, capacity 0 gives 5, capacity 8 gives 5.
        int count = page.packsCapacity <= 0 ? allPacks.Count() : Math.Min(page.packsCapacity, allPacks.Count());

        for (int i = 0; i < count; i++)
        {
            page.packsLayout.AddChild(allPacks[i].transform as RectTransform);

            if (!allPacks[i].gameObject.activeSelf)
            {
                allPacks[i].gameObject.SetActive(true);
            }

            // Reparenting after AddChild pulls the pack out of whichever page's grid held it
            // before.
            allPacks[i].transform.SetParent(page.packsLayout.transform);
        }
        
        // Animations start before the layouts are computed and before the root is activated.
        PlayOpenAnimation(page, count);
        page.coinsContainer.UpdateContainer();
        page.packsLayout.CalculateLayout();
        page.coinsContainer.layout.CalculateLayout();
        page.root.SetActive(true);
        
        // Each pack's own layout is recalculated only after the page root is active.
        for (int i = 0; i < count; i++)
        {
            allPacks[i]._layout.CalculateLayout();
        }
    }

    public void ClosePage(int index)
    {
        if (index >= 0 && index < pages.Count())
        {
            pages[index].root.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// This overrides the base handler without calling it, so ProductPurchased and OffersExpired
    /// are not handled here. The label is written directly, which leaves m_coins at the value read
    /// when the popup opened.
    /// </summary>
    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            case UIEventType.CoinsUpdated:
                coins.text = (args as UIEventsValueChangedArgs).NewValue.ToString();
                break;
        }
    }

    #endregion

    protected void PlayOpenAnimation(Page page, int count)
    {
        windowAnimation.PlayOpenAnimation();

        for (int i = 0; i < count; i++)
        {
            allPacks[i].windowAnimation.PlayOpenAnimation();
        }

        page.coinsContainerAnimation.PlayOpenAnimation();
    }
    
    /// <summary>
    /// Keeps m_coins and the label text in step.
    /// </summary>
    private int CoinsValue
    {
        set
        {
            m_coins = value;
            coins.text = value.ToString();
        }
        get { return m_coins; }
    }

    /// <summary>
    /// Resets the scroll to the left edge even when page 1 does not exist and OpenPage ignores the
    /// call.
    /// </summary>
    public void LookMoreButton()
    {
        OpenPage(1);
        scroll.horizontalNormalizedPosition = 0;
    }

    public void OnInfoButtonClicked()
    {
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("BankInfoDialog");
    }
    
    private void OnDestroy()
    {
    }
}
