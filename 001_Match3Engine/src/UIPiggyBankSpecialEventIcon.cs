/*
 * Event icon that also shows the piggy bank balance, or a localized full message once the bank is
 * full.
 */
using TMPro;
using UnityEngine;

public class UIPiggyBankSpecialEventIcon : UISpecialEventIcon
{
    public TMP_Text coinsInfo;
    
    protected PiggyBankEventItem m_PiggyBankItem;

    public override void Init(IconPart iconPart)
    {     
        // The event item must be a PiggyBankEventItem or the cast throws.
        m_PiggyBankItem = (PiggyBankEventItem) iconPart.EventItem;
        base.Init(iconPart);
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        
        if (coinsInfo)
        {
            coinsInfo.text = m_PiggyBankItem.IsFull ? Language.Get("PiggyBankEvent.IsFull", "Common") : m_PiggyBankItem.Balance.ToString();
        }
    }
}
