namespace SpecialEvents.Analytics
{
    /// <summary>
    /// Analytics handler for the last chance offer: its show-up and purchase.
    /// </summary>
    public interface ILastChanceAnalytics : IEventHandler
    {
        void OnLastChanceOfferPurchase(string prize, int timeToEnd, int price);

        void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto);
    }
}
