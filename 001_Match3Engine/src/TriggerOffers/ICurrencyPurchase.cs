/*
 * A product's price in the game's coins: its amount, its view (the buy button with the price), and the
 * purchase itself (the coins taken, or the bank opened when they fall short).
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface ICurrencyPurchase : IConstructable<ViewPurchase, IViewPurchaseProvider>
    {
        int CurrencyAmount();

        bool TryPurchase();
    }
}
