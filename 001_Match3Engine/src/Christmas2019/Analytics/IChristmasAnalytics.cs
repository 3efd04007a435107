/*
 * Christmas event analytics hooks extending IEventHandler, where times, level ids, prices and the
 * isAuto flag are all passed as ints.
 */
using Christmas2019;

namespace Christmas2019.Analytics
{
    public interface IChristmasAnalytics : IEventHandler
    {
        void OnChristmasPrize(int amount, string prize, string prizeType, int eventLevelId);
        void OnChristmasX2Activate(int x2EndTime, int eventLevelId);
        void OnChristmasStart();
        void OnChristmasFUE();
        void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto);
        void OnLastChanceOfferPurchase(string prize, int timeToEnd, int price);
    }
}
