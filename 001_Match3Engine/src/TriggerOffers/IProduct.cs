/*
 * A product of an offer's data: its name and whether it may be offered now.
 */
namespace TriggerOffers
{
    public interface IProduct
    {
        string Name { get; }

        bool Available();
    }
}
