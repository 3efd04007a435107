/*
 * Analytics handler that tracks movements of products, cross currencies and boosters. Each call
 * carries an amount and a ProductMovementSource, and product calls also carry the resulting
 * balance.
 */
using Match3Engine;

public interface IProductMovementAnalytics : IEventHandler
{
   void TrackProductMovement(string type, int amount, int balance, ProductMovementSource source);
   void TrackCurrencyMovement(CrossCurrency crossCurrency, int amount, ProductMovementSource source);
   void TrackBoosterMovement(BoosterType type, int amount, ProductMovementSource source);
}
