/*
 * Mail popup that fills a roulette reward view from the mail's reward list and runs that list's
 * post actions after the window closes.
 */
using UnityEngine;

public class UIMissingForNDaysPopup : UIBaseMailPopup
{
    [SerializeField]
    private UIRouletteReward _reward;

    public UIRouletteReward Reward { set { _reward = value; } }

    protected override void SetMail(Mail mail)
    {
        base.SetMail(mail);

        _reward.SetData(mail.GetRewardList());
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        _mail.GetRewardList().InvokeAllPostActions();
    }
}
