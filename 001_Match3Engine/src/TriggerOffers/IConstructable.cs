/*
 * Something of an offer's data that makes its own view from a provider of such views (a reward's
 * cell, a purchase's button).
 */
namespace TriggerOffers
{
    public interface IConstructable<TView, TProvider>
    {
        TView Construct(TProvider provider);
    }
}
