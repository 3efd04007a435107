/*
 * An offer's price in coins, read from the offer's data ("currencyPurchase", its "amount"): bought
 * when the player has the coins (they are taken); short of them, the bank opens and nothing is bought.
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
    [ClassPseudonym("currencyPurchase")]
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<CurrencyPurchase>))]
    public class CurrencyPurchase : ICurrencyPurchase
    {
        [ExtendedDataMember("amount")] public int Amount { get; private set; }

        public int CurrencyAmount()
        {
            return Amount;
        }

        public bool TryPurchase()
        {
            var game = MonoSingleton<GameController>.Instance;
            if (game.GetCoins() < Amount)
            {
                game.MyShop.ShowBankOffersPopUp(null, true);
                return false;
            }
            return game.TrySpendCoins(Amount);
        }

        public ViewPurchase Construct(IViewPurchaseProvider provider)
        {
            var view = provider.GetPurchase();
            view.SetPrice(Amount.ToString());
            return view;
        }
    }
}
