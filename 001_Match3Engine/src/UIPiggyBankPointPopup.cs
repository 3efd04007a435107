/*
 * Popup that shows the piggy bank balance beside the Match3Alice window and replaces Alice's happy
 * animation with the safe animations. Init subscribes to that window's animation event. OpenWindow
 * opens only while the event runs, an overflow popup is due and Alice is happy. On accept, Alice
 * and the craig graphic of the event's UIPiggyBankPopup are hidden, and a normal close shows craig
 * again.
 */
using UnityEngine;
using TMPro;

public class UIPiggyBankPointPopup : UIEventWindow
{
    private const string ALICE_ANIMATION_NAME = "safe_action";
    private const string ALICE_ANIMATION_IDLE_NAME = "safe_idle";

    [SerializeField]
    protected RectTransform back;

    protected PiggyBankEventItem m_PiggyBankEventItem;

    [SerializeField]
    protected TMP_Text coinsBalanceText;

    protected UIMatch3AliceWindow uiMatch3Allice;

    public override void Init(SpecialEventItem item)
    {
        base.Init(item);

        m_PiggyBankEventItem = (PiggyBankEventItem)item;

        uiMatch3Allice = UIMainController.Instance.GetWindow<UIMatch3AliceWindow>("Match3Alice");
        // Removing before adding keeps a single subscription even when Init runs more than once.
        uiMatch3Allice.OnStartPlayingAlice -= OnStartPlayingAlliceAnimation;
        uiMatch3Allice.OnStartPlayingAlice += OnStartPlayingAlliceAnimation;
    }
    private void OnDestroy()
    {
        // The reference is null if Init never ran.
        if (uiMatch3Allice != null)
        {
            uiMatch3Allice.OnStartPlayingAlice -= OnStartPlayingAlliceAnimation;
        }
    }

    public override void OpenWindow()
    {
        if (!m_PiggyBankEventItem.IsAvailable() || !m_PiggyBankEventItem.IsFueCompleted() || m_PiggyBankEventItem.IsEventEnd())
        {
            return;
        }

        if(!m_PiggyBankEventItem.ShouldShowOverflowPopup())
        {
            return;
        }

        if (!uiMatch3Allice.Happy)
        {
            return;
        }

        // When Alice's event area is visible the background shifts by the negated event offset;
        // otherwise it sits at the origin.
        back.localPosition = uiMatch3Allice.EventVisible ? -uiMatch3Allice.EventOffset : Vector2.zero;

        coinsBalanceText.text = m_PiggyBankEventItem.Balance.ToString();
        base.OpenWindow();
    }

    protected void OnStartPlayingAlliceAnimation(string animName)
    {
        if (!m_PiggyBankEventItem.IsAvailable() || !m_PiggyBankEventItem.IsFueCompleted() || m_PiggyBankEventItem.IsEventEnd())
        {
            return;
        }

        // Only the happy animation is replaced: it is stopped, then the safe action plays,
        // followed by the safe idle.
        if (animName == uiMatch3Allice.HappyAnimName)
        {
            uiMatch3Allice.Stop();
            uiMatch3Allice.PlayAnimation(ALICE_ANIMATION_NAME, ALICE_ANIMATION_IDLE_NAME);
        }
    }

    public override void ClosePopupAccepted()
    {
        base.ClosePopupAccepted();

        var matchDialog = UIMainController.Instance.GetWindow<UIMatch3AliceWindow>("Match3Alice");
        matchDialog.HideAlice(true);

        // Casts the event's popup to UIPiggyBankPopup and hides its craig graphic along with
        // Alice.
        UIPiggyBankPopup owlDialog = (UIPiggyBankPopup)m_PiggyBankEventItem.GetSpecialEventPopup();
        owlDialog.craig.gameObject.SetActive(false);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        // Clears the balance text and shows craig again.
        coinsBalanceText.text = string.Empty;

        UIPiggyBankPopup owlDialog = (UIPiggyBankPopup)m_PiggyBankEventItem.GetSpecialEventPopup();
        owlDialog.craig.gameObject.SetActive(true);
    }
}
