/*
 * Piggy bank purchase part that is ready while the balance is between StartValue and MaxValue, and
 * pays MinValue coins.
 */
using Zenject;



public class PiggyBankBuyIapIapMinEventPart : PiggyBankBuyIapEventPart
{
    public override bool IsReadyToBuy
    {
        get
        {
            return PiggyBankEventItem.Balance >= CurrentBalance.StartValue && PiggyBankEventItem.Balance <= CurrentBalance.MaxValue;
        }
    }

    public override CoinsReward GetReward()
    {
        return new CoinsReward(CurrentBalance.MinValue);            
    }
}
