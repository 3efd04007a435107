/*
 * A view that shows an offer's time left.
 */
namespace TriggerOffers
{
    public interface IViewTimer
    {
        void SetSecondsLeft(int seconds);
    }
}
