/*
 * Piggy bank dialog that shows the balance, the progress toward the maximum with a marker per
 * purchase part, and the active part's price, and runs the purchase. UpdateElements refreshes
 * everything from the event item cast in InitElements. BuyButtonClick buys directly when the bank
 * is full and otherwise goes through UIPiggyBankConfirmPopup first. A completed purchase replays
 * the open animation, refreshes and closes an opened dialog, while Close plays that animation in
 * reverse.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIPiggyBankPopup : SpecialEventDialog
{
    public TMP_Text coinsText;
    public TMP_Text iapProductInfo;
    public Button buyButton;
    public Animation openAnimation;
    public Spine.Unity.SkeletonGraphic craig;

    protected PiggyBankEventItem m_PiggyBankEventItem;
    protected PiggyBankBuyIapEventPart m_PiggyBankPart;
    [SerializeField]
    protected UIProgressBarWithCustomParts m_ProgressBar;

    public override void InitElements()
    {
        base.InitElements();

        m_PiggyBankEventItem = (PiggyBankEventItem)m_SpecialEvent;
    }

    public override void Close()
    {
        // Speed -1 plays the open animation backward as the closing effect; UpdateElements sets
        // the speed back to 1.
        openAnimation.Stop();

        foreach (AnimationState state in openAnimation)
        {
            state.speed = -1f;
        }

        openAnimation.Play();

        base.Close();
    }

    public override void UpdateElements()
    {
        if (!m_PiggyBankEventItem)
        {
            return;
        }

        base.UpdateElements();

        if (m_ProgressBar)
        {
            // The bar runs from 0 to the maximum balance. Each purchase part adds one marker at
            // its minimum balance, indexed by its position in BuyIapParts.
            m_ProgressBar.MaxValue = m_PiggyBankEventItem.MaxBalance;
            m_ProgressBar.MinValue = 0;
            for (int i = 0; i < m_PiggyBankEventItem.BuyIapParts.Count; i++)
            {
                PiggyBankBuyIapEventPart piggyBankBuyIapEventPart = m_PiggyBankEventItem.BuyIapParts[i];
                m_ProgressBar.CreatePart(i, piggyBankBuyIapEventPart.CurrentBalance.MinValue);
            }
        }

        // The first active purchase part supplies the product and the buy state used below.
        m_PiggyBankPart = m_PiggyBankEventItem.GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);

        foreach (AnimationState state in openAnimation)
        {
            state.speed = 1f;
        }

        if (descriptionText)
        {
            descriptionText.text = m_PiggyBankEventItem.GetDescription();
        }

        if (coinsText)
        {
            coinsText.text = m_PiggyBankEventItem.Balance.ToString();
        }
        

        if (m_ProgressBar)
        {
            // The second value is the room left in the bank: a maximum of 1000 with a balance of
            // 300 gives 700.
            m_ProgressBar.SetData(m_ProgressBar.MaxValue, m_ProgressBar.MaxValue - m_PiggyBankEventItem.Balance, m_ProgressBar.CurrentValue);
        }

        IIapProduct product = m_PiggyBankPart.IapProduct;
       
        if (iapProductInfo)
        {           
            var price = product.GetPrice();
            iapProductInfo.text = string.Format("{0} {1}", price, product.GetCurrency());
        }

        if (buyButton)
        {
            // Buying is allowed when the active part is ready or the bank is full.
            buyButton.interactable = m_PiggyBankPart.IsReadyToBuy || m_PiggyBankEventItem.IsFull;          
        }
    }

    public virtual void OnBuyIapCallback(IIapProduct product, TXN_RESULT result)
    {
        if (result == TXN_RESULT.Completed)
        {
            openAnimation.Play();
            UpdateElements();

            // After a completed purchase, whatever BaseDialog the dialog manager reports as opened
            // is closed.
            BaseDialog youWinDialog = ManagerLocator.Get<IDialogManager>().GetOpenedDialog<BaseDialog>();
            if(youWinDialog != null)
            {
                youWinDialog.Close();
            }
        }
    }

    public virtual void BuyButtonClick()
    {
        if (m_PiggyBankEventItem.IsFull)
        {
            // A full bank skips the confirmation step.
            m_PiggyBankPart.BuyIapProduct(OnBuyIapCallback);
        }
        else
        {
            // The confirm window is created on demand and initialized with this event item, and it
            // buys only on an Accepted result.
            m_PiggyBankPart.EventItem.GetPart<UIEventPart>().CreateWindowIfNotCreated("PiggyBankConfirmDialog");

            UIPiggyBankConfirmPopup confirmDialog = UIMainController.Instance.GetWindow<UIPiggyBankConfirmPopup>("PiggyBankConfirmDialog");
            confirmDialog.Init(m_PiggyBankEventItem);
            confirmDialog.OpenPopup(parameters =>
            {
                if (parameters.CallbackType == PopupCallbackType.Accepted)
                {
                    m_PiggyBankPart.BuyIapProduct(OnBuyIapCallback);
                }
            });
        }
    }
}
