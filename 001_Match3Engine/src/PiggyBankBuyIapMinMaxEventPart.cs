/*
 * Piggy bank purchase part that is ready while the balance lies between MinValue and MaxValue
 * inclusive.
 */
using Zenject;



public class PiggyBankBuyIapMinMaxEventPart : PiggyBankBuyIapEventPart
{
    public override bool IsReadyToBuy
    {
        get
        {
            return PiggyBankEventItem.Balance >= CurrentBalance.MinValue && PiggyBankEventItem.Balance <= CurrentBalance.MaxValue;
        }
    }
}
