/*
 * Confirmation popup opened from UIPiggyBankPopup before buying a bank that is not yet full. Its
 * buttons close it with Accepted or Denied, and the opener's callback reads that result to decide
 * whether to buy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPiggyBankConfirmPopup : UIEventWindow
{
    protected PiggyBankEventItem m_PiggyBankEventItem;
    protected PiggyBankBuyIapEventPart m_PiggyBankBuyIapPart;
    [SerializeField]
    protected TMP_Text m_ConfirmText;
    [SerializeField]
    protected Button m_ContinueButton;
    [SerializeField]
    protected Button m_CloseButton;

    public override void Init(SpecialEventItem item)
    {
        base.Init(item);

        // Throws if the item is not a PiggyBankEventItem; OpenWindow depends on this cast having
        // run.
        m_PiggyBankEventItem = (PiggyBankEventItem)item;
    }

    public override void OpenWindow()
    {
        // The window stays closed while the event is unavailable, IsFueCompleted is false, or the
        // event has ended.
        if (!m_PiggyBankEventItem.IsAvailable() || !m_PiggyBankEventItem.IsFueCompleted() || m_PiggyBankEventItem.IsEventEnd())
        {
            return;
        }

        base.OpenWindow();
        // A full bank hides the close button, leaving only the two choices.
        m_CloseButton.gameObject.SetActive(!m_PiggyBankEventItem.IsFull);
        m_ConfirmText.text = m_PiggyBankEventItem.GetConfirm();
    }

    public void OnDenyButtonAction()
    {
        CloseWindow(new PopupCallbackParameters { CallbackType = PopupCallbackType.Denied });
    }

    public void OnConfirmButtonAction()
    {
        CloseWindow(new PopupCallbackParameters { CallbackType = PopupCallbackType.Accepted });
    }
}
