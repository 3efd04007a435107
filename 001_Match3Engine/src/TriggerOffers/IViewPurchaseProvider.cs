/*
 * Makes the views of an offer's purchases (a new buy button each time).
 */
namespace TriggerOffers
{
    public interface IViewPurchaseProvider
    {
        ViewPurchase GetPurchase();
    }
}
